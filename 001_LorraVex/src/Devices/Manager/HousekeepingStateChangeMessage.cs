/*
 * Carries a housekeeping state; DeviceHousekeeping sets its suspended flag from it.
 */
using LorraVex.Common;
using LorraVex.Devices.States;

namespace LorraVex.Devices.Manager
{
    public class HousekeepingStateChangeMessage : LorraVexMessege
    {
        public HouseKeepingState _state;
    }
}
