/*
 * An Editor subclass that adds nothing; its constructor only calls the base constructor.
 */
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

namespace NordeTor.UI.Controls.Components;

public class OnsetEditor : Editor
{
    public OnsetEditor()
        : base()
    {

    }
}
