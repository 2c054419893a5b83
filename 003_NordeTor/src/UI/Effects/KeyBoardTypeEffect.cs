/*
 * Lets XAML choose a keyboard type for any view through an attached property. A non-default value
 * adds a routing effect, which the platform side finds by name. Setting the value back to Default
 * removes the first such effect it finds.
 */
using Microsoft.Maui.Controls;
using NordeTor.UI.Enums;

namespace NordeTor.UI.Effects;

public class KeyBoardTypeEffect : RoutingEffect
{
    /// <summary>
    /// Resolved by the name "Telnotro.KeyBoardTypeEffect", so the platform effect must be exported
    /// under that name.
    /// </summary>
    protected KeyBoardTypeEffect() : base("Telnotro." + nameof(KeyBoardTypeEffect))
    {
    }

    public static readonly BindableProperty KeyBoardTypeProperty = BindableProperty.CreateAttached("KeyBoardType",
        typeof(KeyBoardType), typeof(KeyBoardTypeEffect), KeyBoardType.Default, propertyChanged: OnKeyBoardTypeChanged);

    public static KeyBoardType GetKeyBoardType(BindableObject view)
    {
        return (KeyBoardType)view.GetValue(KeyBoardTypeProperty);
    }

    public static void SetKeyBoardType(BindableObject view, KeyBoardType value)
    {
        view.SetValue(KeyBoardTypeProperty, value);
    }

    private static void OnKeyBoardTypeChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is not View view)
            return;

        // A change between two non-default values also reaches this branch, and it adds one more
        // effect instance.
        if ((KeyBoardType)newValue != KeyBoardType.Default)
        {
            view.Effects.Add(new KeyBoardTypeEffect());
        }
        else
        {
            var toRemove = view.Effects.OfType<KeyBoardTypeEffect>().FirstOrDefault();
            view.Effects.Remove(toRemove);
        }
    }
}
