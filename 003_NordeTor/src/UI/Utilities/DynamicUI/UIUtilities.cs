using NordeTor.UI.Models;
using NordeTor.UI.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Devices;


namespace NordeTor.UI.Utilities.DynamicUI;

/// <summary>
/// Utility class for working with dynamic UI in NordeTor.
/// </summary>
public class UIUtilities
{
	/// <summary>
	/// Checks if any of the cached views fail validation.
	/// </summary>
	/// <returns>A tuple indicating whether validation failed and the section header text if validation failed.</returns>
	public (bool ValidationFailed, string SectionHeaderText) IsViewValidationFailed()
	{
		// Validation stops at the first failing view, so views after it are neither validated nor
		// have IsValid updated. An empty cache yields (false, "").
		foreach (CachedView cachedView in UIFactory.GetViewCache())
		{
			// A view whose BindingContext is not a ConfigViewCellViewModel throws
			// NullReferenceException here rather than being skipped.
			var validationResult = ((cachedView.View.BindingContext as ConfigViewCellViewModel).Validate());            
			cachedView.IsValid = validationResult;
			if (!cachedView.IsValid)
			{
				var model = cachedView.View.BindingContext as ConfigViewCellViewModel;
				// The returned header is built from the failing model's parent section name and
				// config, so the caller can point to the section.
				var sectionHeaderText = AppUtilities.GetSectionHeaderTextFromKey(model.ParentSectionName, model.Config);
				return (true, sectionHeaderText);
			}
		}
		return (false, "");
	}

	/// <summary>
	/// Sets the error state for a specific property in the configuration view cache.
	/// </summary>
	/// <param name="propertyName">The name of the property.</param>
	/// <param name="val">The error state value for the property.</param>
	/// <param name="parentVal">The error state value for the parent.</param>
	public static void SetError(string propertyName, bool val, bool parentVal)
	{
		// Only the first device property of each view model is matched, and only the first
		// matching view is updated; other views with the same property name keep their state.
		var view = UIFactory.GetViewCache().FirstOrDefault(x => (x.View.BindingContext as ConfigViewCellViewModel).DeviceProperties[0].PropertyName == propertyName);
		if (view != null)
		{   
			(view.View.BindingContext as ConfigViewCellViewModel).IsError = val;

			// Settings without a parent section get only their own error flag set.
			if ((view.View.BindingContext as ConfigViewCellViewModel).ParentSection != null)
			{
				(view.View.BindingContext as ConfigViewCellViewModel).ParentSection.IsError = parentVal;
			}
		}
	}

	/// <summary>
	/// Closes the expander controls in the cached views except for the specified control.
	/// </summary>
	/// <param name="except">The control to exclude from closing the expander. Default is null.</param>
	public void CloseExpanderControls(object except = null)
	{
		List<CachedView> list = UIFactory.GetViewCache();

		if (list != null)
		{
			// The null-conditional checks let this pass over null entries, but the close pass
			// below dereferences entries directly, so a null entry would still throw there.
			if (list.Any(x => (x?.View is IExpanderAware) && (x?.View as IExpanderAware)?.IsExpanded == true))
			{
				// ToList takes a snapshot first, so closing an expander while iterating cannot
				// change the sequence being enumerated.
				list.Where(x => (x.View is IExpanderAware) && (x.View as IExpanderAware).IsExpanded).ToList().ForEach(item => (item.View as IExpanderAware).CloseExpander(except));
            }
		}
	}

	/// <summary>
	/// Scrolls to the specified expander control.
	/// </summary>
	/// <param name="expander">The expander control to scroll to.</param>
	public void ScrollToExpander(object expander)
	{
        // Scrolling is skipped entirely on Windows.
        if (!(DeviceInfo.Current.Platform == DevicePlatform.WinUI)) 
        {
            var target = expander as VisualElement;
            if (target != null)
            {
                var scrollView = FindParent<ScrollView>(target);
                if (scrollView == null)
                    return;

                Task.Run(async () =>
                {
                    // The short delay lets the expander finish expanding and lay out, so its
                    // height and position are current when measured.
                    await Task.Delay(100);

                    // Measuring and scrolling touch the visual tree, so they run on the main
                    // thread.
                    await Microsoft.Maui.ApplicationModel.MainThread.InvokeOnMainThreadAsync(async () =>
                    {

                        // This offset sums Y across all visual ancestors, including those above
                        // the ScrollView, while ScrollY is relative to the ScrollView content, so
                        // the visibility check assumes the ScrollView sits at the top of its page.
                        var expanderPosition = GetYPosition(target);
                        var scrollViewScrollY = scrollView.ScrollY;
                        var scrollViewHeight = scrollView.Height;

                        // Check if the expander is not already visible in the ScrollView
                        if (!(expanderPosition >= scrollViewScrollY && expanderPosition + target.Height <= scrollViewScrollY + scrollViewHeight))
                        {
                            // If not visible, scroll to the expander
                            await scrollView.ScrollToAsync(target, ScrollToPosition.Center, true);
                        }
                    });
                });
            }
        }
    }

	/// <summary>
	/// Gets the Y position of the specified view.
	/// </summary>
	/// <param name="view">The view to get the Y position of.</param>
	/// <returns>The Y position of the view.</returns>
	public double GetYPosition(VisualElement view)
	{
		double yPosition = view.Y;
		var parent = view.Parent as VisualElement;

		while (parent != null)
		{
			// Each element's Y is relative to its parent, so summing up the chain gives an
			// absolute offset, e.g. 40 inside a parent at 200 gives 240.
			yPosition += parent.Y;
			parent = parent.Parent as VisualElement;
		}

		return yPosition;
	}

	/// <summary>
	/// Finds the parent element of a specified type.
	/// </summary>
	/// <typeparam name="T">The type of the parent element.</typeparam>
	/// <param name="element">The element to find the parent of.</param>
	/// <returns>The parent element of the specified type, or null if not found.</returns>
	public T FindParent<T>(Element element) where T : Element
	{
		// The search starts at the parent, so the element itself is never returned even if it is a
		// T.
		var parent = element?.Parent;
		while (parent != null)
		{
			if (parent is T)
				return (T)parent;
			parent = parent.Parent;
		}
		return null;
	}
}
