/*
 * Keeps a bindable selection over any IEnumerable and exposes the chosen item's text as
 * SelectedText. Assigning ItemsSource copies it into an indexable list and, when the source raises
 * collection-change notifications, listens so each change rebuilds that list and looks up the
 * current item's new index. SelectedItem and SelectedIndex update each other through their
 * property-changed callbacks, and a shared _syncing flag stops each mirrored write from echoing
 * back. Each of these paths ends in RefreshDisplay, which reads DisplayMemberPath or falls back to
 * ToString. Disabling the control dims pickerAnchor.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls;

namespace NordeTor.UI.Controls.Components;

public partial class FlyoutPicker : ContentView
{
	public event EventHandler SelectionChanged;

	/// <summary>
	/// True while SelectedItem or SelectedIndex is being written from the other. Both callbacks
	/// skip their mirroring while it is set, so one change does not bounce between the two
	/// properties.
	/// </summary>
	bool _syncing = false;
	/// <summary>
	/// Indexed copy of ItemsSource. Index lookups use this list, not the live source, so it is
	/// rebuilt on every source change.
	/// </summary>
	List<object> _items = [];

	/// <summary>
	/// Keeps the subscribed collection so the handler can be detached when ItemsSource is replaced.
	/// Without it, the old collection would keep rebuilding this control's list.
	/// </summary>
	private INotifyCollectionChanged _observedSource;

	private const double DisabledOpacity = 0.5;

	public FlyoutPicker()
	{
		InitializeComponent();
	}

	//ItemsSource Implementation.
	public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
		nameof(ItemsSource), 
		typeof(IEnumerable), 
		typeof(FlyoutPicker), 
		null, 
		BindingMode.OneWay,
		propertyChanged: (b, o, n) => ((FlyoutPicker)b).OnItemsSourceChanged());

	public IEnumerable ItemsSource
	{
		get => (IEnumerable)GetValue(ItemsSourceProperty);
		set => SetValue(ItemsSourceProperty, value);
	}

	//SelectedItem Implementation.
	public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(
		nameof(SelectedItem), 
		typeof(object), 
		typeof(FlyoutPicker), 
		null, 
		BindingMode.TwoWay,
		propertyChanged: (b, o, n) => ((FlyoutPicker)b).OnSelectedItemChanged());

	public object SelectedItem
	{
		get => GetValue(SelectedItemProperty);
		set => SetValue(SelectedItemProperty, value);
	}

	//SelectedIndex Implementation.
	public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
		nameof(SelectedIndex), 
		typeof(int), 
		typeof(FlyoutPicker), 
		-1, 
		BindingMode.TwoWay,
		propertyChanged: (b, o, n) => ((FlyoutPicker)b).OnSelectedIndexChanged());

	public int SelectedIndex
	{
		get => (int)GetValue(SelectedIndexProperty);
		set => SetValue(SelectedIndexProperty, value);
	}

	//DisplayMemberPath Implementation.
	public static readonly BindableProperty DisplayMemberPathProperty = BindableProperty.Create(
		nameof(DisplayMemberPath), 
		typeof(string), 
		typeof(FlyoutPicker), 
		null, 
		BindingMode.OneWay,
		propertyChanged: (b, o, n) => ((FlyoutPicker)b).RefreshDisplay());

	public string DisplayMemberPath
	{
		get => (string)GetValue(DisplayMemberPathProperty);
		set => SetValue(DisplayMemberPathProperty, value);
	}

	//SelectedText Implementation 
	public static readonly BindableProperty SelectedTextProperty = BindableProperty.Create(
		nameof(SelectedText),
		typeof(string),
		typeof(FlyoutPicker),
		string.Empty,
		BindingMode.OneWay);

	public string SelectedText
	{
		get => (string)GetValue(SelectedTextProperty);
		private set => SetValue(SelectedTextProperty, value);
	}

	protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
	{
		base.OnPropertyChanged(propertyName);
		// The null check skips dimming while pickerAnchor is still unassigned.
		if (propertyName == IsEnabledProperty.PropertyName && pickerAnchor != null)
			pickerAnchor.Opacity = IsEnabled ? 1.0 : DisabledOpacity;
	}

	///////////////////////
	// Functions
	///////////////////////

	private void OnItemsSourceChanged()
	{
		// unsubscribe from previous source, if it supports change notifications
		if (_observedSource != null)
		{
			_observedSource.CollectionChanged -= OnSourceCollectionChanged;
			_observedSource = null;
		}

		// The list is rebuilt before subscribing, so the index lookup below already sees the new
		// items.
		MaterializeItems();

		// subscribe to the new source, if it supports change notifications
		if (ItemsSource is INotifyCollectionChanged ncc)
		{
			ncc.CollectionChanged += OnSourceCollectionChanged;
			_observedSource = ncc;
		}

		RefreshDisplay();
	}

	private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
	{
		MaterializeItems();

		RefreshDisplay();
	}

	private void MaterializeItems()
	{
		// snapshot into a List<object> so we can index it
		_items = ItemsSource?.Cast<object>().ToList() ?? new List<object>();

		// if SelectedItem is already set, resolve its index from the new source
		if (SelectedItem != null)
		{
			// The flag keeps OnSelectedIndexChanged from overwriting SelectedItem. For example,
			// with "B" selected and the source changed from [A,B,C] to [B,C], the index becomes 1.
			// If "B" is missing, the index becomes -1 and SelectedItem stays "B".
			_syncing = true;
			SelectedIndex = _items.IndexOf(SelectedItem);
			_syncing = false;
		}
	}

	private void OnSelectedItemChanged()
	{
		if (!_syncing)
		{
			_syncing = true;
			SelectedIndex = SelectedItem == null ? -1 : _items.IndexOf(SelectedItem);
			_syncing = false;
		}
		RefreshDisplay();
	}

	private void OnSelectedIndexChanged()
	{
		if (!_syncing)
		{
			_syncing = true;
			// An out-of-range index, such as 5 with 3 items or -1, clears SelectedItem instead of
			// throwing.
			SelectedItem = (SelectedIndex >= 0 && SelectedIndex < _items.Count) ? _items[SelectedIndex] : null;
			_syncing = false;
		}
		RefreshDisplay();
	}

	private void RefreshDisplay()
	{
		SelectedText = GetDisplay(SelectedItem);
	}

	private string GetDisplay(object item)
	{
		if (item == null)
			return string.Empty;
		if (!string.IsNullOrEmpty(DisplayMemberPath))
		{
			// Looks up the property by name on the item's runtime type. A missing property or a
			// null value falls back to item.ToString().
			var prop = item.GetType().GetProperty(DisplayMemberPath);
			return prop?.GetValue(item)?.ToString() ?? item.ToString();
		}
		return item.ToString();
	}

	private void OnAnchorTapped(object sender, TappedEventArgs e)
	{ }

}
