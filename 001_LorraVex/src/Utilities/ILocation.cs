/*
 * Reports a location state with two optional coordinates, either on request or through
 * LocationUpdated once StartLocationUpdates has been called.
 */
using Microsoft.Maui.Devices.Sensors;
using System;
using System.Threading.Tasks;

namespace LorraVex.Utilities
{
    public interface ILocationService
    {
        (LocationState, double?, double?) GetCurrentLocation();

        event EventHandler<(LocationState, double?, double?)> LocationUpdated;

        void StartLocationUpdates();

        Task<Location> GetCoordinates();
    }

    public enum LocationState
    {
        PermissionsDenied,
        LocationUnavailable,
        NewLocation
    }
}
