using System.Dynamic;

namespace LorraVex.Devices.Properties;

/// <summary>
/// A bag of named values set and read through <c>dynamic</c>, e.g. calibration coefficients or
/// an interval group read from a header. Reading a member that was never set gives null.
/// </summary>
public class DynamicProperty : DynamicObject
{
    private readonly Dictionary<string, object> _members = new Dictionary<string, object>();

    public override bool TryGetMember(GetMemberBinder binder, out object result)
    {
        _members.TryGetValue(binder.Name, out result);
        return true;
    }

    public override bool TrySetMember(SetMemberBinder binder, object value)
    {
        _members[binder.Name] = value;
        return true;
    }

    public override IEnumerable<string> GetDynamicMemberNames() => _members.Keys;
}
