/*
 * Carries the ordinals of sensors that changed. The constructor stores the caller's list
 * reference, not a copy.
 */
using LorraVex.Common;
using System.Collections.Generic;

namespace LorraVex.Sensors
{
    public class SensorInfoMessage : LorraVexMessege
    {
        public List<int> ListOfChangedSensorsOrdinals;

        public SensorInfoMessage(List<int> ListOfChangedSensorsOrdinals)
        {
            this.ListOfChangedSensorsOrdinals = ListOfChangedSensorsOrdinals;
        }
    }
}
