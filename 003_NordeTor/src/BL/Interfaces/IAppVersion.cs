/*
 * Contract that gives the app's version and build strings separately.
 */
namespace NordeTor.BL.Interfaces
{
    public interface IAppVersion
    {
        string GetVersion();

        string GetBuild();
    }
}
