/*
 * Plain data holder with an Id, Title, Units and a float LcdScale.
 */
using System;

namespace NordeTor.UI.Controls.Components
{
    public class DerivedSeriesItem
    {
        public Guid Id { get; set; }
        public string Title { get; set; }
        public string Units { get; set; }
        public float LcdScale { get; set; }
    }
}
