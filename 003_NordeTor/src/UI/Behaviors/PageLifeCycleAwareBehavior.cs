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
        PageUtilities.InvokeViewAndViewModelAction<IViewModel>(bindable, aware => aware.Dispose());
    }

    private void OnDisappearing(object sender, EventArgs e)
    {
        // Every disappearance calls OnDisAppearing; the view model is disposed only when the
        // behavior detaches from the page, so it stays usable when the page appears again.
        PageUtilities.InvokeViewAndViewModelAction<IViewModel>(AssociatedObject, aware =>
        {
            aware.OnDisAppearing();
        });
    }

    private void OnAppearing(object sender, EventArgs e)
    {
        PageUtilities.InvokeViewAndViewModelAction<IViewModel>(AssociatedObject, aware => aware.OnAppearing());
    }
}
