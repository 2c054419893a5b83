/*
 * Declares shipment calls scoped to an organization id. They create a shipment from an untyped
 * request model, list locations, and look up details by shipment number, configuration id or
 * serial number; each returns a CloudResult.
 */
using System.Threading.Tasks;

namespace LorraVex.Cloud
{
    public interface IShipmentService
    {
        Task< CloudResult > CreateShipment(long organizationId, object requestModel);
        Task<CloudResult> GetShipmentLocations(long organizationId);
        Task<CloudResult> GetShipmentDetailsFromShipmentNumber(long organizationId, long shipmentNumber);
        Task<CloudResult> GetShipmentDetailsFromConfigId( long organizationId, long configId);
        Task<CloudResult> GetShipmentDetailsFromSerialNumber( long organizationId, string serialNumber);
    }
}
