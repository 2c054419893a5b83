/*
 * Fades a view when its IsVisible property changes. Becoming visible animates Opacity to 1 over
 * 2000 ms with SinIn, and becoming hidden animates it to 0 over 4000 ms with SinInOut.
 */
using NordeTor.UI.Utilities;

namespace NordeTor.UI.Behaviors;
/// *Purpose*: Behavior used to fade an element in or out when its visibility changes
public class FadeBehavior : BehaviorBase<View>
{
    protected override void OnAttachedTo(View bindable)
    {
        base.OnAttachedTo(bindable);
        bindable.PropertyChanged += OnPropertyChange;
    }
    protected override void OnDetachingFrom(View bindable)
    {
        base.OnDetachingFrom(bindable);
        bindable.PropertyChanged -= OnPropertyChange;
        
    }

    private void OnPropertyChange(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == VisualElement.IsVisibleProperty.PropertyName)
        {
            // AssociatedObject is null once the behavior has detached, hence the null checks.
            if (AssociatedObject?.IsVisible==true)
                AssociatedObject.FadeTo(1f, 2000, Easing.SinIn);
            else
                AssociatedObject?.FadeTo(0f, 4000, Easing.SinInOut);
        }
    }
}
