/*
 * Builds the option picker: one grid cell holds a list, a single-select collection and the
 * empty-message label. Both item views take Options as their items and get their rows through the
 * nested template classes, which call back into the control. List taps go to
 * OptionSelectlist_ItemTapped, and a selection in the collection goes to
 * CollectionView_SelectionChanged.
 */
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Converters;
using NordeTor.UI.Behaviors;
using System;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;
using System.Linq;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;

using Microsoft.Maui.Controls.Internals;
using System.Runtime.CompilerServices;
using NordeTor.UI.Utilities;


namespace NordeTor.UI.Controls.Components
{
    public partial class OnsetOptionSelect : ContentView
    {
        private OnsetOptionSelect self;
        private OnsetListView optionSelectlist;
        private CollectionView optionSelectCollection;
        private Label EmptyMessageView;

        /// <summary>
        /// Row template of the option list: each row is a cell made by the control's
        /// CreateOptionItemTemplate.
        /// </summary>
        private sealed class ListItemTemplate
        {
            /// <summary>
            /// Set in the object initializer where the template is created; LoadDataTemplate
            /// dereferences it with no null check.
            /// </summary>
            internal OnsetOptionSelect root;

            /// <summary>
            /// The DataTemplate calls this each time it creates content, and each call asks the
            /// control for its option template again.
            /// </summary>
            internal object LoadDataTemplate()
            {
                return root.CreateOptionItemTemplate().CreateContent();
            }
        }

        /// <summary>
        /// Item template of the single-select collection: each item is an OnsetOptionItem made by
        /// CreateCollectionItemTemplate.
        /// </summary>
        private sealed class CollectionItemTemplate
        {
            internal OnsetOptionSelect root;

            /// <summary>
            /// Like the list template, it asks the control again on every call and returns the
            /// content created from that template.
            /// </summary>
            internal object LoadDataTemplate()
            {
                return root.CreateCollectionItemTemplate().CreateContent();
            }
        }

        /// <summary>
        /// Builds the whole view in code. The list starts visible and the single-select grid
        /// hidden, both fed from Options, and the empty-message label shares the same grid cell, so
        /// it overlays them.
        /// </summary>
        private void InitializeComponent()
        {
            self = this;

            Resources = new ResourceDictionary
            {
                { "Inverter", new NegateBooleanConverter() }
            };
            HorizontalOptions = LayoutOptions.Center;
            VerticalOptions = LayoutOptions.Center;

            var rootGrid = new Grid();

            optionSelectlist = new OnsetListView
            {
                HasUnevenRows = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                SelectionMode = ListViewSelectionMode.None,
                SeparatorVisibility = SeparatorVisibility.Default,
                VerticalOptions = LayoutOptions.Fill,
                IsVisible = true,
                StyleId = "optionSelectlist"
            };
            optionSelectlist.SetBinding(ListView.HorizontalScrollBarVisibilityProperty, new Binding("HorizontalScrollBarVisibility", source: this));
            optionSelectlist.ItemTapped += OptionSelectlist_ItemTapped;
            optionSelectlist.SetBinding(ListView.ItemsSourceProperty, new Binding("Options", source: this));
            optionSelectlist.SetDynamicResource(ListView.SeparatorColorProperty, "ColorSectionDivider");
            optionSelectlist.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsEnabled"));
            optionSelectlist.SetBinding(VisualElement.BackgroundColorProperty, new Binding("BackgroundColor", source: this));
            optionSelectlist.SetBinding(ListView.VerticalScrollBarVisibilityProperty, new Binding("VerticalScrollBarVisibility", source: this));
            AutomationProperties.SetIsInAccessibleTree(optionSelectlist, true);
            optionSelectlist.Behaviors.Add(new ListViewAutoSizeBehavior());
            optionSelectlist.ItemTemplate = new DataTemplate(new ListItemTemplate { root = this }.LoadDataTemplate);
            optionSelectlist.Footer = new StackLayout
            {
                BackgroundColor = Colors.Transparent,
                HeightRequest = 20d
            };
            rootGrid.Children.Add(optionSelectlist);

            optionSelectCollection = new CollectionView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                SelectionMode = SelectionMode.Single,
                VerticalOptions = LayoutOptions.Fill,
                IsVisible = false,
                StyleId = "optionSelectCollection"
            };
            optionSelectCollection.SetDynamicResource(VisualElement.BackgroundColorProperty, "PrimaryBGColor");
            optionSelectCollection.SetBinding(ItemsView.HorizontalScrollBarVisibilityProperty, new Binding("HorizontalScrollBarVisibility", source: this));
            optionSelectCollection.SelectionChanged += CollectionView_SelectionChanged;
            optionSelectCollection.SetBinding(ItemsView.ItemsSourceProperty, new Binding("Options", source: this));
            optionSelectCollection.SetBinding(ItemsView.VerticalScrollBarVisibilityProperty, new Binding("VerticalScrollBarVisibility", source: this));
            optionSelectCollection.ItemTemplate = new DataTemplate(new CollectionItemTemplate { root = this }.LoadDataTemplate);
            optionSelectCollection.Footer = new StackLayout
            {
                BackgroundColor = Colors.Transparent,
                HeightRequest = 20d
            };
            rootGrid.Children.Add(optionSelectCollection);

            var emptyMessageLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            EmptyMessageView = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                StyleId = "EmptyMessageView"
            };
            EmptyMessageView.SetBinding(Label.TextProperty, new Binding("EmptyMessage", source: this));
            emptyMessageLayout.Children.Add(EmptyMessageView);
            rootGrid.Children.Add(emptyMessageLayout);

            Content = rootGrid;
        }
    }
}
