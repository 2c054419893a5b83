/*
 * Defines a reusable MAUI view that exposes three commands and an option item as bindable
 * properties, so a parent page can supply them through data binding. Its visual layout comes from
 * the accompanying markup, which the constructor loads.
 */
using System.Windows.Input;
using Microsoft.Maui.Graphics;
using NordeTor.UI.Models.Options;

namespace NordeTor.UI.Controls.Components;

public partial class OnsetOptionItem : ContentView
{
    /// <summary>
    /// Each property is registered with a null default, so an item with nothing bound carries no
    /// command or option.
    /// </summary>
    public static readonly BindableProperty LongPressedCommandProperty = BindableProperty.Create(nameof(LongPressedCommand), typeof(ICommand), typeof(OnsetOptionItem), null);
    public static readonly BindableProperty ClickedCommandProperty = BindableProperty.Create(nameof(ClickedCommand), typeof(ICommand), typeof(OnsetOptionItem), null);
    public static readonly BindableProperty ItemDeletedCommandProperty = BindableProperty.Create(nameof(ItemDeletedCommand), typeof(ICommand), typeof(OnsetOptionItem), null);
    public static readonly BindableProperty OptionProperty = BindableProperty.Create(nameof(Option), typeof(IOptionItem), typeof(OnsetOptionItem), null);

    public ICommand? LongPressedCommand
    {
        // Bindings call GetValue and SetValue directly, so any extra logic placed in these
        // wrappers would be skipped for bound values.
        get => (ICommand?)GetValue(LongPressedCommandProperty);
        set => SetValue(LongPressedCommandProperty, value);
    }
    
    public ICommand? ClickedCommand
    {
        get => (ICommand?)GetValue(ClickedCommandProperty);
        set => SetValue(ClickedCommandProperty, value);
    }

    public ICommand? ItemDeletedCommand
    {
        get => (ICommand?)GetValue(ItemDeletedCommandProperty);
        set => SetValue(ItemDeletedCommandProperty, value);
    }
    public IOptionItem? Option
    {
        get => (IOptionItem?)GetValue(OptionProperty); 
        set => SetValue(OptionProperty, value);
    }

    public OnsetOptionItem()
    {
        // Builds the child elements declared in markup, which must exist before anything reads
        // them.
        InitializeComponent();
    }
}
