using NordeTor.UI.ViewModels;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.Behaviors;

/// <summary>
/// Passes a tabbed page's Appearing and Disappearing events on to its IViewModel through
/// PageUtilities. The tab host lives as long as the app, so, unlike PageLifeCycleAwareBehavior,
/// its view model is not disposed when the page disappears.
/// </summary>
public class TabbedPageBehavior : BehaviorBase<TabbedPage>
{
    protected override void OnAttachedTo(TabbedPage bindable)
    {
        base.OnAttachedTo(bindable);
        bindable.Appearing += OnAppearing;
        bindable.Disappearing += OnDisappearing;
    }

    protected override void OnDetachingFrom(TabbedPage bindable)
    {
        base.OnDetachingFrom(bindable);
        bindable.Appearing -= OnAppearing;
        bindable.Disappearing -= OnDisappearing;
    }

    private void OnDisappearing(object sender, EventArgs e)
    {
        PageUtilities.InvokeViewAndViewModelAction<IViewModel>(AssociatedObject, aware => aware.OnDisAppearing());
    }

    private void OnAppearing(object sender, EventArgs e)
    {
        PageUtilities.InvokeViewAndViewModelAction<IViewModel>(AssociatedObject, aware => aware.OnAppearing());
    }
}
