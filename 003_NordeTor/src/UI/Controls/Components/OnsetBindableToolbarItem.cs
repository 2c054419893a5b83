/*
 * Gives a toolbar item a bindable IsVisible flag and honors it by removing the item from, or
 * adding it back to, its page's ToolbarItems list. The page is cached in _parentPage when the item
 * is parented, so the item can still reach it when Parent is null. List changes are posted to the
 * main thread.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;

namespace NordeTor.UI.Controls.Components;

public class OnsetBindableToolbarItem : ToolbarItem
{
    public static readonly BindableProperty IsVisibleProperty =
        BindableProperty.Create(
            nameof(IsVisible),
            typeof(bool),
            typeof(OnsetBindableToolbarItem),
            true,
            BindingMode.TwoWay,
            propertyChanged: OnIsVisibleChanged);

    private ContentPage _parentPage;

    public bool IsVisible
    {
        get => (bool)GetValue(IsVisibleProperty);
        set => SetValue(IsVisibleProperty, value);
    }

    protected override void OnParentSet()
    {
        base.OnParentSet();
        if (Parent is ContentPage page)
        {
            _parentPage = page;
            // An item set hidden before it had a parent is removed as soon as it is attached to a
            // page.
            if (!IsVisible)
                MainThread.BeginInvokeOnMainThread(() => page.ToolbarItems.Remove(this));
        }
    }

    private static void OnIsVisibleChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        // Changes made before the item first has a parent are applied when it is attached.
        if (bindable is not OnsetBindableToolbarItem item)
            return;

        if (item.Parent != null)
            item._parentPage = (ContentPage)item.Parent;
        if (item._parentPage == null)
            return;
        var parentPage = item._parentPage;
        IList<ToolbarItem> items = parentPage.ToolbarItems;

        // The Contains checks stop repeated values from adding a duplicate or removing an absent
        // item, and a re-added item goes to the end of the list.
        if ((bool)newvalue && !items.Contains(item))
        {
            MainThread.BeginInvokeOnMainThread(() => items.Add(item));
        }
        else if (!(bool)newvalue && items.Contains(item))
        {
            MainThread.BeginInvokeOnMainThread(() => items.Remove(item));
        }
    }
}
