#pragma warning disable IDE0060 // Remove unused parameter

#region

using Syncfusion.Maui.ProgressBar;

#endregion
namespace NordeTor.UI.Pages;
