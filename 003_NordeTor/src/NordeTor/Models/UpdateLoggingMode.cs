/*
 * Carries whether a logging option is enabled, with the related property name fixed at
 * construction.
 */
namespace NordeTor.UI.Models;

public class UpdateLoggingMode
{
    public bool LoggingOptionEnabled { get; set; }
    public readonly string _propertyName;

    public UpdateLoggingMode(bool loggingOptionEnabled,string propertyName)
    {
        LoggingOptionEnabled = loggingOptionEnabled;
        _propertyName = propertyName;
    }
}
