/*
 * Rebuilds work items from plain dictionaries, each holding "Type", "Parameters" and
 * "FailurePolicies" entries, and adds them to the given queue. Only OffloadWorkItem and
 * UploadWorkItem types are built, and other type names are skipped. Nested values are normalized
 * by a JSON round trip before constructors see them, and failure policy rules are rebuilt from
 * their own dictionaries. The file service and app settings cannot come from the stored data, so
 * they are injected during rebuilding.
 */
using Newtonsoft.Json;
using NordeTor.BL.Bulk.WorkItems;
using NordeTor.BL.FailurePolicies;
using NordeTor.BL.Interfaces;
using LorraVex.Bulk;
using LorraVex.Bulk.FailurePolicies;
using LorraVex.Bulk.WorkItems;

namespace NordeTor.BL.Services;

public class WorkItemFactory : IWorkItemFactory
{
    private readonly IFileService _fileService;
    private readonly IAppSettings _appSettings;

    public WorkItemFactory(IFileService fileService, IAppSettings appSettings)
    {
        _fileService = fileService;
        _appSettings = appSettings;
    }
    /// <summary>
    /// Serializing and then deserializing turns any object into a string-keyed dictionary; with
    /// object values, nested JSON objects and arrays stay as Newtonsoft tokens and whole numbers
    /// come back as long.
    /// </summary>
    private Dictionary<string, TValue> ConvertToDictionary<TValue>(object obj)
    {
        return JsonConvert.DeserializeObject<Dictionary<string, TValue>>(JsonConvert.SerializeObject(obj))!;
    }

    public IBulkOperationQueue Build(IBulkOperationQueue queue, IEnumerable<Dictionary<string, object>> deSerializedWorkItemsInfo)
    {
        var workItems = new List<IWorkItem>();

        foreach (var workItemInfo in deSerializedWorkItemsInfo)
        {
            var parameters = new Dictionary<string, object>();
            // The dictionary indexer throws when "Type" or "FailurePolicies" is missing; a null
            // FailurePolicies value only yields null policies, which keeps the item's default.
            var workItemTypeName = workItemInfo["Type"];
            var failurePolicies = GetFailurePolicies(workItemInfo["FailurePolicies"]);

            // The object value matches a case only when it is a string equal to the label.
            switch (workItemTypeName)
            {
                case "OffloadWorkItem":
                    parameters = ConvertToDictionary<object>(workItemInfo["Parameters"]);
                    var offloadWorkItem = new OffloadWorkItem(parameters);
                    if (failurePolicies != null)
                    {
                        offloadWorkItem.FailurePolicies = failurePolicies;
                    }
                    workItems.Add(offloadWorkItem);
                    break;

                case "UploadWorkItem":
                    parameters = ConvertToDictionary<object>(workItemInfo["Parameters"]);
                    // Live service instances are added after conversion, so they bypass the JSON
                    // round trip.
                    parameters["FileService"] = _fileService;
                    parameters["AppSettings"] = _appSettings;
                    var uploadWorkItem = new UploadWorkItem(parameters);
                    if (failurePolicies != null)
                    {
                        uploadWorkItem.FailurePolicies = failurePolicies;
                    }
                    workItems.Add(uploadWorkItem);
                    break;
            }
        }

        foreach (var workItem in workItems)
        {
            // The queue is re-read on each pass, so an item is skipped when its name is already
            // queued, including by an earlier item of this same batch.
            if (!queue.GetAllWorkItems().ToList().Any(x => x.Name == workItem.Name))
            {
                queue.Add(workItem);
            }
        }
        return queue;
    }

    private (Dictionary<string, object>, List<Type>) GetDeserializeFailurePolicyInfo(KeyValuePair<string, object> pair)
    {
        Dictionary<string, object> pairParameter = ConvertToDictionary<object>(pair.Value);
        // ExceptionTypes is held as JSON text and parsed into Type objects.
        var pairExceptionTypes = JsonConvert.DeserializeObject<List<Type>>(pairParameter["ExceptionTypes"].ToString())!;
        return (pairParameter, pairExceptionTypes);
    }

    private List<FailurePolicyRule>? GetFailurePolicies(object? obj)
    {
        if (obj == null)
        {
            return null;
        }

        var workItemFailurePolicies = ConvertToDictionary<object>(obj);
        var failurePolicies = new List<FailurePolicyRule>();

        foreach (var pair in workItemFailurePolicies)
        {
            var (pairParameter, pairExceptionTypes) = GetDeserializeFailurePolicyInfo(pair);

            var failurePolicy = new FailurePolicyRule
            {
                ExceptionTypes = pairExceptionTypes,
            };

            // An unrecognized policy key still adds the rule, with its Policy left unset.
            switch (pair.Key)
            {
                case "RetryFailurePolicy":
                    failurePolicy.Policy = new RetryFailurePolicy(JsonConvert.DeserializeObject<Dictionary<string, int>>(pairParameter["Parameters"].ToString()!)!);
                    break;

                case "WaitingForAdvertisementFailurePolicy":
                    failurePolicy.Policy = new WaitingForAdvertisementFailurePolicy(JsonConvert.DeserializeObject<Dictionary<string, int>>(pairParameter["Parameters"].ToString()!)!);
                    break;

                case "InternetFailurePolicy":
                    var param = JsonConvert.DeserializeObject<Dictionary<string, object>>(pairParameter["Parameters"].ToString()!)!;
                    // App settings are attached after parsing, as with upload items.
                    param["AppSettings"] = _appSettings;
                    failurePolicy.Policy = new InternetFailurePolicy(param);
                    break;
            }

            failurePolicies.Add(failurePolicy);
        }

        return failurePolicies;
    }
}
