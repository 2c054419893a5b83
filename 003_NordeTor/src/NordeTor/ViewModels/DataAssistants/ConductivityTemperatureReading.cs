/*
 * Holds one timestamped pair of conductivity and temperature values, each a settable property with
 * no validation.
 */
using System;

namespace NordeTor.UI.ViewModels.DataAssistants
{
    public class ConductivityTemperatureReading
    {
        public DateTime Time { get; set; }
        public double Conductivity { get; set; }
        public double Temperature { get; set; }
    }
}
