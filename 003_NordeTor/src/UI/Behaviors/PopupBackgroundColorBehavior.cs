namespace NordeTor.UI.Behaviors;

/// <summary>
/// Gives a page shown as a popup the theme's PopupBackgroundColor, following theme changes as a
/// dynamic resource.
/// </summary>
public class PopupBackgroundColorBehavior : BehaviorBase<Page>
{
    protected override void OnAttachedTo(Page bindable)
    {
        base.OnAttachedTo(bindable);
        bindable.SetDynamicResource(VisualElement.BackgroundColorProperty, "PopupBackgroundColor");
    }

    protected override void OnDetachingFrom(Page bindable)
    {
        base.OnDetachingFrom(bindable);
        bindable.RemoveDynamicResource(VisualElement.BackgroundColorProperty);
    }
}
