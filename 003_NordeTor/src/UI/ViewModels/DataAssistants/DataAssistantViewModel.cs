/*
 * Provides two stateless helpers for derived view models that work with readings: a binary search
 * by time over a list sorted by ascending Time, and linear interpolation of a value at a reference
 * time between a reading before it and a reading after it.
 */
using NordeTor.BL.Helpers;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Devices;
using LorraVex.HOBO;
using LorraVex.Sensors;
using LorraVex.Utilities;
using PubSub;


namespace NordeTor.UI.ViewModels.DataAssistants
{
    using Command = NordeTor.UI.Utilities.Command;

    public class DataAssistantViewModel : BaseViewModel
    {
        /// <summary>
        /// Returns the index of a reading whose Time equals the given time, otherwise the insertion
        /// point clamped into range. For times 10, 20, 30, searching 25 gives 2, searching 40 gives
        /// 2, and an empty list gives 0.
        /// </summary>
        protected int FindNearestIndex(IList<IReading> list, DateTime time)
        {
            var low = 0;
            var high = list.Count - 1;

            while (low <= high)
            {
                var mid = (low + high)/2;

                if (list[mid].Time < time)
                    low = mid + 1;
                else if (list[mid].Time > time)
                    high = mid - 1;
                else return mid;
            }

            return Math.Max(0, Math.Min(low, list.Count - 1));
        }

        protected double GetInterpolatedData(
            IReading reference,
            IReading before,
            IReading after)
        {
            // A missing neighbour gives NaN unless the other one sits exactly at the reference
            // time.
            if (before == null && after == null)
                return double.NaN;

            if (before == null)
            {
                if (!after.Time.Equals(reference.Time))
                    return double.NaN;

                return after.Value;
            }

            if (after == null)
            {
                if (!before.Time.Equals(reference.Time))
                    return double.NaN;

                return before.Value;
            }

            // At the first point
            if (reference.Time.Equals(before.Time))
                return before.Value;

            // At the last point
            if (reference.Time.Equals(after.Time))
                return after.Value;

            // The value is scaled by elapsed milliseconds: before (0 ms, 10), after (1000 ms, 20)
            // and a reference at 250 ms give 10*250/1000+10 = 12.5.
            var denominator = (after.Time - before.Time).TotalMilliseconds;
            var numerator = (reference.Time - before.Time).TotalMilliseconds;
            var interpolate = ((after.Value - before.Value)*numerator/denominator) + before.Value;

            return interpolate;

        }        

    }
}
