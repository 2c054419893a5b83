/*
 * Event data carrying a previous and a new double value, both set once in the constructor and
 * read-only outside the class.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using System;

namespace NordeTor.UI.Controls.Components
{
    public class StepperControlEventArgs : EventArgs
    {
        public double OldValue { get; private set; }
        public double NewValue { get; private set; }

        public StepperControlEventArgs(double oldValue, double newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
