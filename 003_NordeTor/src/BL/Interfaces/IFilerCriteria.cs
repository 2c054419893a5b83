/*
 * A filter criterion exposed as a predicate over device entries.
 */
namespace NordeTor.BL.Interfaces
{
    public interface IFilerCriteria
    {
        Func<IDeviceInfo, bool> Predicate { get; }
    }
}
