/*
 * Gives a behavior a typed AssociatedObject and keeps its BindingContext equal to the attached
 * element's, so bindings on the behavior see the same context. Attaching stores the element,
 * copies any existing context and subscribes to changes. Detaching unsubscribes and clears
 * AssociatedObject.
 */
namespace NordeTor.UI.Behaviors;

public class BehaviorBase<T> : Behavior<T> where T : BindableObject
{
    public T AssociatedObject
    {
        get; private set;
    }

    protected override void OnAttachedTo(T bindable)
    {
        base.OnAttachedTo(bindable);
        AssociatedObject = bindable;

        if (bindable.BindingContext != null)
        {
            BindingContext = bindable.BindingContext;
        }

        bindable.BindingContextChanged += OnBindingContextChanged;
    }

    protected override void OnDetachingFrom(T bindable)
    {
        base.OnDetachingFrom(bindable);
        bindable.BindingContextChanged -= OnBindingContextChanged;
        AssociatedObject = null;
    }

    void OnBindingContextChanged(object sender, EventArgs e)
    {
        OnBindingContextChanged();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        BindingContext = AssociatedObject.BindingContext;
    }
}
