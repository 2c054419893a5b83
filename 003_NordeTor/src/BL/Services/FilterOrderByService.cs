/*
 * Filters and sorts device lists off the calling thread through Task.Run. Filters combine in list
 * order: an exclusive filter replaces everything gathered so far, and a non-exclusive one is
 * unioned in. Sorting first orders devices by a property named by the selected menu item, read
 * through reflection with dotted paths. It then regroups the sorted list, either only lifting GONE
 * devices to the top or by full category priority. Cancellation is checked between steps and
 * usually yields an empty list, though ProcessFilters checks it only at the start and then returns
 * the input.
 */
using NordeTor.BL.Interfaces;
using NordeTor.BL.Models;
using LorraVex.Devices.States;
using System.Collections.ObjectModel;

namespace NordeTor.BL.Services;

public class FilterOrderByService : IFilterService
{
    public async Task<IList<IDeviceInfo>> ProcessFilters(IList<IDeviceInfo> devices, IList<SelectableData<Filter>> filters, CancellationToken token)
    {
        // Check if cancellation is requested at the start
        if (token.IsCancellationRequested)
        {
            return devices;
        }

        // Check the inputs
        if (filters.Count <= 0)
        {
            // With no filters the same list instance comes back, so a caller that changes the
            // result also changes its input.
            return devices;
        }

        // Init
        List<IDeviceInfo> result = new List<IDeviceInfo>();

        // Run it
        await Task.Run(() =>
        {
            // Init
            IEnumerable<IDeviceInfo> tempResult = new List<IDeviceInfo>();
            List<IDeviceInfo> temp = new List<IDeviceInfo>();

            // Loop
            foreach (SelectableData<Filter> filter in filters)
            {
                // Filter it
                temp = devices.Where(filter.Data.Predicate).ToList();

                // Exclusive
                if (filter.IsExclusive)
                {
                    // Example: filters A (non-exclusive), B (exclusive) and C (non-exclusive) give
                    // B ∪ C, because A's matches are dropped when B replaces the result.
                    result = temp;
                    continue;
                }

                // Not Exclusive
                tempResult = result.Union(temp);
                result = tempResult.ToList();
            }
        });

        return result;
    }
    public async Task<IList<IDeviceInfo>> ProcessOrderByPickMeOnly(IList<IDeviceInfo> devices, OrderByMenuItem selectedOrderBy, CancellationToken token)
    {
        return await Task.Run(() =>
        {
            IList<IDeviceInfo> result1 = OrderBySelectedOrderByItem(selectedOrderBy, devices, token);

            if (token.IsCancellationRequested)
            {
                return new List<IDeviceInfo>();
            }

            // GONE devices move to the top in their sorted order, and the rest follow in sorted
            // order.
            return OrderByPickMeCategory(result1, selectedOrderBy, token);
        });
    }

    public async Task<IList<IDeviceInfo>> ProcessOrderBy(IList<IDeviceInfo> devices, OrderByMenuItem selectedOrderBy, CancellationToken token)
    {
        // A null or empty input gives a fresh empty list, not the input.
        if ((devices == null) || (devices.Count == 0))
        {
            return new List<IDeviceInfo>();
        }
        return await Task.Run(() =>
        {
            // Do the selected order
            IList<IDeviceInfo> result1 = OrderBySelectedOrderByItem(selectedOrderBy, devices, token);

            if (token.IsCancellationRequested)
            {
                return new List<IDeviceInfo>();
            }

            // Order by category
            return OrderByCategory(result1, selectedOrderBy, token);
        });
    }

    private IList<IDeviceInfo> OrderByPickMeCategory(IList<IDeviceInfo> devices, OrderByMenuItem selectedOrderBy, CancellationToken token)
    {
        if (token.IsCancellationRequested)
        {
            return new List<IDeviceInfo>();
        }

        var pickmeDevices = new List<IDeviceInfo>();
        List<IDeviceInfo> finalResult = new List<IDeviceInfo>();

        // Pick me devices are always on top
        var pad = devices.Where(d => d.PresenceState == PresenseState.GONE);
        if (token.IsCancellationRequested)
        {
            return new List<IDeviceInfo>();
        }

        // merge pick me devices and the rest
        finalResult.AddRange(pad);
        // The whole list is appended after the GONE devices, and Distinct keeps each device's
        // first occurrence, so GONE devices appear only at the top.
        finalResult.AddRange(devices);

        // No duplicate
        var finalResult1 = finalResult.Distinct();

        // New List
        return new List<IDeviceInfo>(finalResult1);
    }

    private IList<IDeviceInfo> OrderBySelectedOrderByItem(OrderByMenuItem selectedOrderBy, IList<IDeviceInfo> devices, CancellationToken token)
    {
        // Check for cancel state
        if (token.IsCancellationRequested)
        {
            return new List<IDeviceInfo>();
        }

        // With no selection the order stays as given and the same list instance is returned.
        if (selectedOrderBy == null)
        {
            return devices;
        }

        string orderByPropertyName = selectedOrderBy.PropertyName;

        // OrderBy is stable, so devices with equal or null keys keep their input order, and null
        // keys sort first; non-null keys must be comparable with each other or the sort throws.
        var result1 = new ObservableCollection<IDeviceInfo>(devices.OrderBy(f => DynamicOrderBy(f, orderByPropertyName)));

        // Check for cancel state
        if (token.IsCancellationRequested)
        {
            return new List<IDeviceInfo>();
        }

        if (token.IsCancellationRequested)
        {
            return new List<IDeviceInfo>();
        }

        return result1;

        // A dotted name reads the first part and recurses on the rest against that nested
        // property value. A name that does not resolve gives null for every device, leaving the
        // order unchanged.
        object? DynamicOrderBy(object source, string propertyName)
        {
            if (propertyName.Contains("."))
            {
                // Splitting into at most two parts keeps the remainder whole, so "A.B.C" becomes
                // "A" and "B.C".
                string[] parts = propertyName.Split(new[] { '.' }, 2);
                object? inner = source.GetType().GetProperty(parts[0])?.GetValue(source, null);
                return inner == null ? null : DynamicOrderBy(inner, parts[1]);
            }

            System.Reflection.PropertyInfo? prop = source.GetType().GetProperty(propertyName);
            object? result = prop?.GetValue(source, null);

            if (prop != null)
            {
                return result;
            }
            return null;
        }
    }

    private IList<IDeviceInfo> OrderByCategory(IList<IDeviceInfo> devices, OrderByMenuItem selectedOrderBy, CancellationToken token)
    {
        if (token.IsCancellationRequested)
        {
            return new List<IDeviceInfo>();
        }

        var pickmeDevices = new List<IDeviceInfo>();
        List<IDeviceInfo> finalResult = new List<IDeviceInfo>();

        // Split by category
        IEnumerable<IDeviceInfo> missingDevices = devices.Where(d => d.PresenceState == PresenseState.GONE);
        // A device can fall into several groups, for example GONE and alarmed; the earliest group
        // in the merge order below decides where it lands.
        IEnumerable<IDeviceInfo> recoveryDevices = devices.Where(d => d.IsInRecoveryMode == true);
        IEnumerable<IDeviceInfo> alarmedDevices = devices.Where(d => d.IsAlarmed == true);
        IEnumerable<IDeviceInfo> lastSeenAndAwayDevices = devices.Where(d => d.PresenceState == PresenseState.Near || d.PresenceState == PresenseState.STALE);
        IEnumerable<IDeviceInfo> inRangeDevices = devices.Where(d => d.PresenceState == PresenseState.InRange || d.PresenceState == PresenseState.NEW || d.PresenceState == PresenseState.REFRESH || d.PresenceState == PresenseState.BUTTON_PUSHED);
        // This matches the same devices as missingDevices, so after Distinct it adds nothing.
        IEnumerable<IDeviceInfo> goneDevices = devices.Where(d => d.PresenceState == PresenseState.GONE);
        if (token.IsCancellationRequested)
        {
            return new List<IDeviceInfo>();
        }

        // Where is lazy and keeps the sorted input order, so without this branch each group stays
        // ordered by the selected property; with it, each group is re-sorted by state-change time.
        if (selectedOrderBy?.PropertyName == "StateChangedTime")
        {
            missingDevices = missingDevices.OrderBy(d => d.StateChangedTime);
            recoveryDevices = recoveryDevices.OrderBy(d => d.StateChangedTime);
            alarmedDevices = alarmedDevices.OrderBy(d => d.StateChangedTime);
            lastSeenAndAwayDevices = lastSeenAndAwayDevices.OrderBy(d => d.StateChangedTime);
            inRangeDevices = inRangeDevices.OrderBy(d => d.StateChangedTime);
            goneDevices = goneDevices.OrderBy(d => d.StateChangedTime);
        }
        if (token.IsCancellationRequested)
        {
            return new List<IDeviceInfo>();
        }
        // merge the categories
        finalResult.AddRange(missingDevices);
        finalResult.AddRange(recoveryDevices);
        finalResult.AddRange(alarmedDevices);
        finalResult.AddRange(lastSeenAndAwayDevices);
        finalResult.AddRange(inRangeDevices);
        // A device whose state is not GONE, Near, STALE, InRange, NEW, REFRESH or BUTTON_PUSHED,
        // and that is neither in recovery nor alarmed, matches no group and is left out of the
        // result.
        finalResult.AddRange(goneDevices);


        // No duplicate
        var finalResult1 = finalResult.Distinct();

        // New List
        return new List<IDeviceInfo>(finalResult1);
    }
}
