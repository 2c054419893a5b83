/*
 * Declares one operation that adds a Configuration model to a group.
 */
using NordeTor.UI.Models.BulkConfiguration;

namespace NordeTor.UI.ViewModels.BulkConfiguration
{
    public interface IGroupConfiguration
    {
        void AddConfigurationToGroup(Configuration configuration);
    }
}
