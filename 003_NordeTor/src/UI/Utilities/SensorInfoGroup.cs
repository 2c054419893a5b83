/*
 * A named ObservableCollection of option items for grouped display. The constructor stores the
 * group name and adds each item from the given list, in order.
 */
using System.Collections.ObjectModel;

using NordeTor.UI.Models.Options;

namespace NordeTor.UI.Utilities;

public class SensorInfoGroup : ObservableCollection<IOptionItem>
{
    public SensorInfoGroup(String groupName, List<IOptionItem> sensorInfos)
    {
        GroupName = groupName;
        _sensorInfos = sensorInfos;
        // Items are copied in once here, so later changes to the passed list are not reflected. A
        // null list throws in the foreach.
        Show();
    }

    #region Properties

    public string GroupName
    {
        get;
        set;
    }

    List<IOptionItem> _sensorInfos;

    #endregion Properties

    #region Private functions

    void Show()
    {
        foreach (IOptionItem optionItem in _sensorInfos)
        {
            this.Add(optionItem);
        }
    }

    #endregion Private functions
}
