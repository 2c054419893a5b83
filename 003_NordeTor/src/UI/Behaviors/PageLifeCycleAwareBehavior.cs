using NordeTor.UI.ViewModels;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.Behaviors;

/// <summary>
/// Passes a page's Appearing and Disappearing events on to its IViewModel through PageUtilities.
/// </summary>
public class PageLifeCycleAwareBehavior : BehaviorBase<Page>
{
    protected override void OnAttachedTo(Page bindable)
    {
        base.OnAttachedTo(bindable);
        bindable.Appearing += OnAppearing;
        bindable.Disappearing += OnDisappearing;
    }

    protected override void OnDetachingFrom(Page bindable)
    {
        base.OnDetachingFrom(bindable);
        bindable.Appearing -= OnAppearing;
        bindable.Disappearing -= OnDisappearing;
    }

    private void OnDisappearing(object sender, EventArgs e)
    {
        // Every disappearance calls OnDisAppearing and then disposes the view model. This order
        // lets the handler still use resources before Dispose releases them.
        PageUtilities.InvokeViewAndViewModelAction<IViewModel>(AssociatedObject, aware =>
        {
            aware.OnDisAppearing();
            aware.Dispose();
        });
    }

    private void OnAppearing(object sender, EventArgs e)
    {
        PageUtilities.InvokeViewAndViewModelAction<IViewModel>(AssociatedObject, aware => aware.OnAppearing());
    }
}
