/*
 * Wraps one float in an observable model object, with every write to Value going through the base
 * class's SetProperty helper.
 */
using Mopups.Pages;
using Mopups.Services;
using NordeTor;
using Syncfusion.Maui.Core;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace NordeTor.UI.Popups.PopupViews;

public class Percentage : NordeTor.UI.Models.ObservableObject
{
    private float _value;
    public float Value
    {
        get => _value;
        // The backing field goes by reference, so the base helper can write the new value into it.
        set => SetProperty(ref _value, value);
    }
}
