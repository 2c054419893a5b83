namespace LorraVex.Firmware;

/// <summary>
/// Firmware update status.
/// </summary>
public enum FIRMWARE_UPDATE_STATUS
{
    #pragma warning disable SA1602 // Enumeration items should be documented
    /// <summary>
    /// The PIC and radio steps each have their own members.
    /// </summary>
    STARTED, 
    INITIATING_PIC_UPDATE, 
    INITIATING_RADIO_UPDATE, 
    DOWNLOADING_PIC, 
    DOWNLOADING_RADIO, 
    BOOTLOAD, 
    UPDATING_PIC, 
    UPDATING_RADIO, 
    FIRMWARE_IMAGE_NOT_FOUND, 
    VERIFYING, 
    COMPLETED_PIC, 
    COMPLETED_RADIO, 
    COMPLETED, 
    CANCELLED, 
    DOWNLOAD_FAILED, 
    FIRMWARE_UPDATE_FAILED, 
    INTERNET_NOT_AVAILABLE, 
    DOWNLOAD_COMPLETE, 
    SERVER_UNAVAILABLE, 
    RECONNECTING_TO_LOGGER, 
    FIRMWARE_UP_TO_DATE, 
    /// <summary>
    /// Both disconnect states keep the spelling as declared, since renaming them would break code
    /// that refers to them.
    /// </summary>
    DEVICE_DISCONNETED,
    FIRMWARE_UPDATED_DEVICE_DISCONNETED,
    /// <summary>
    /// The sensor firmware steps were added after the main firmware statuses and have their own
    /// failure codes.
    /// </summary>
    DOWNLOADING_SENSOR_FW,
    SENSOR_FW_UPLOADING_IMAGE,
    SENSOR_FW_BOOTLOADING_IMAGE,
    SENSOR_FW_IMAGE_UPLOAD_FAILED,
    SENSOR_FW_BOOTLOAD_FAILED,
    // Radio finalising, recovery of a radio update, an update in progress and a finished sensor
    // firmware transfer, as the update views show them. No file gives their values: the next
    // ones are assigned.
    FIRMWARE_STATUS_RADIO_FINIALISING,
    FW_UPDATE_RECOVERY_INITIATING_RADIO_FIRMWARE_UPDATE,
    FW_UPDATE_IN_PROGRESS_STATUS,
    FW_UPDATE_SENSOR_FIRMWARE_TRANSFER_COMPLETE
    #pragma warning restore SA1602 // Enumeration items should be documented
}
