namespace LorraVex.Services.USBLoggerService
{
    using LorraVex.Devices;
    using LorraVex.Commands;
    using LorraVex.Constants;
    using LorraVex.Logs;
    using System;
    using System.Threading.Tasks;
    using LorraVex.Utilities;
    using System.Linq;
    using LorraVex.Commands.USBCommands;

    /// <summary>
    /// Reads and initializes a U26 sensor cap over USB using EVENTST and EEREAD commands. The
    /// status and date properties hold the result of the last read.
    /// </summary>
    public class U26SensorCapService
    {
        #region Fields

        /// <summary>
        /// One of the four statuses a cap can have. If set it's expired, if not then this bit does not apply.
        /// </summary>
        private const byte DO_CAP_EXPIRED = 0x01;

        /// <summary>
        /// One of the four statuses a cap can have. If set it's missing, if not then this bit does not apply.
        /// </summary>
        private const byte DO_CAP_MISSING = 0x02;

        /// <summary>
        /// One of the four statuses a cap can have. If set it's uninitialized, if not then this bit does not apply.
        /// </summary>
        private const byte DO_CAP_UNINITIALIZED = 0x04;

        /// <summary>
        /// This bit is only set if the other bits are not. This will inform the SDK that the cap is valid and current.
        /// </summary>
        private const byte STATUS_IS_CURRENT = 0x08;

        /// <summary>
        /// EEPROM address to initialize Manufactured Time.
        /// </summary>
        private const int U26_CAP_INFO_INIT_READ_MFG_TIME = 0xFF10;

        /// <summary>
        /// EEPROM address to read Manufactured Time.
        /// </summary>
        private const int U26_CAP_INFO_READ_MFG_TIME = 0xFF14;

        /// <summary>
        /// EEPROM address to initialize Cap Start Time.
        /// </summary>
        private const int U26_CAP_INFO_INIT_READ_CAP_START_TIME = 0xFF18;

        /// <summary>
        /// EEPROM address to Read Cap Start Time.
        /// </summary>
        private const int U26_CAP_INFO_READ_CAP_START_TIME = 0xFF1C;

        /// <summary>
        /// EEPROM address to Initialize Expiration Time.
        /// </summary>
        private const int U26_CAP_INFO_INIT_READ_CAP_EXPIRE_TIME = 0xFF20;

        /// <summary>
        /// EEPROM address to Read Expiration Time.
        /// </summary>
        private const int U26_CAP_INFO_READ_CAP_EXPIRE_TIME = 0xFF24;

        /// <summary>
        /// EEPROM address to Initialize Cap.
        /// </summary>
        private const int U26_INITIALIZE_CAP = 0xFF28;

        private readonly ILogger _logger;

        #endregion

        #region Properties

        public bool IsCapExpired { get; private set; }

        public bool IsCapMissing { get; private set; }

        public bool IsCapUninitialized { get; private set; }

        public string CapExpirationDate { get; private set; }

        public string CapStartDate { get; private set; }

        public string CapManufacturedDate { get; private set; }

        #endregion

        public U26SensorCapService(ILogger logger)
        {
            this._logger = logger;
        }

        /// <summary>
        /// Reads the status of the cap from the U26 logger.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public async Task<bool> ReadStatusBitFromLoggerAsync(Devices.Device device)
        {
            // Retries up to five times with a 250 ms delay before each try, so it waits at least
            // 1.25 s when every try fails.
            var eventData = await GetSensorCapEventData(device, 5);
            if (eventData == null)
            {
                // The status properties keep their previous values when the read fails.
                return false;
            }

            this.IsCapExpired = (eventData & DO_CAP_EXPIRED) != 0;
            this.IsCapMissing = (eventData & DO_CAP_MISSING) != 0;
            this.IsCapUninitialized = (eventData & DO_CAP_UNINITIALIZED) != 0;
            return true;
        }

        /// <summary>
        /// Gets Sensor Dates from the logger.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public async Task<bool> ReadSensorCapDatesAsync(Device device)
        {
            // Cleared first so dates from an earlier read never survive a failed read.
            this.CapStartDate = this.CapExpirationDate = this.CapManufacturedDate = string.Empty;

            // Read the U26 Manufactured Time
            var initMfgTime = await ReadSensorTimeAsync(device, U26_CAP_INFO_INIT_READ_MFG_TIME, U26_CAP_INFO_READ_MFG_TIME);
            if (initMfgTime.HasValue)
            {
                this.CapManufacturedDate = initMfgTime.Value.ToString(GlobalConstants.DateFormat);
            }

            // Read the U26 Cap Start Time
            var capStartTime = await ReadSensorTimeAsync(device, U26_CAP_INFO_INIT_READ_CAP_START_TIME, U26_CAP_INFO_READ_CAP_START_TIME);
            if (capStartTime.HasValue)
            {
                this.CapStartDate = capStartTime.Value.ToString(GlobalConstants.DateFormat);
            }

            // Read the U26 Expiration Time
            var expirationDateTime = await ReadSensorTimeAsync(device, U26_CAP_INFO_INIT_READ_CAP_EXPIRE_TIME, U26_CAP_INFO_READ_CAP_EXPIRE_TIME);
            if (expirationDateTime.HasValue)
            {
                this.CapExpirationDate = expirationDateTime.Value.ToString(GlobalConstants.DateFormat);
            }

            // Reports failure only when all three dates are missing; a partial read still returns
            // true.
            if (string.IsNullOrWhiteSpace(this.CapManufacturedDate) && string.IsNullOrWhiteSpace(this.CapStartDate) && string.IsNullOrWhiteSpace(this.CapExpirationDate))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Initialize the U26 sensor cap.
        /// EEPROM 0xFF28 is a special EEPROM address that initializes the U26 cap with manufactured date and a three year expiration.
        /// This command itself will reinitialize an expired cap with a current three year expiration.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public async Task<bool> InitializeSensorCapAsync(Device device)
        {
            // Send the command to initialize the U26 cap.
            var commandEEREAD = new CommandEEREAD(_logger, U26_INITIALIZE_CAP);
            var commandResponse = await device.ExecuteCommand(commandEEREAD);
            if (commandResponse == null || commandResponse.CommandStatus != Common.STATUS_CODES.STATUS_OK || commandResponse.ResponseData.Length != 64)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Can potentially take longer than retry count * 250 in some scenerios investigate further.
        /// </summary>
        /// <param name="device"></param>
        /// <param name="retryCount"></param>
        /// <returns></returns>
        private async Task<byte?> GetSensorCapEventData(Device device, int retryCount)
        {
            // Zero or a negative count still allows one try.
            if (retryCount <= 0)
            {
                retryCount = 1;
            }

            while (retryCount-- > 0)
            {
                // Give the logger time to process the event
                await Task.Delay(250);

                var commandEVENTST = new Commands.USBCommands.CommandEVENTST(_logger);
                var commandResponse = await device.ExecuteCommand(commandEVENTST);
                // Accepts a byte once it holds one of the four cap statuses; a byte with none is
                // read again. Assumes ResponseData has at least 5 bytes.
                if (commandResponse != null && commandResponse.CommandStatus == Common.STATUS_CODES.STATUS_OK
                    && (commandResponse.ResponseData[4] & (DO_CAP_EXPIRED | DO_CAP_MISSING | DO_CAP_UNINITIALIZED | STATUS_IS_CURRENT)) != 0)
                {
                    return commandResponse.ResponseData[4];
                }
            }

            return null;
        }

        /// <summary>
        /// Two-step read: an EEREAD at initAddress makes the logger load the time, then an EEREAD
        /// at readAddress returns it.
        /// </summary>
        private async Task<DateTime?> ReadSensorTimeAsync(Device device, int initAddress, int readAddress)
        {
            // Send the command to initialize sensor time to address.
            var commandEEREAD = new CommandEEREAD(_logger, initAddress);
            var commandResponse = await device.ExecuteCommand(commandEEREAD);
            if (commandResponse == null || commandResponse.CommandStatus != Common.STATUS_CODES.STATUS_OK)
            {
                return null;
            }

            // Give the logger time to initialize U26 time
            await Task.Delay(250);

            // Read the U26 time saved to address.
            commandEEREAD = new CommandEEREAD(_logger, readAddress);
            commandResponse = await device.ExecuteCommand(commandEEREAD);
            if (commandResponse == null || commandResponse.CommandStatus != Common.STATUS_CODES.STATUS_OK ||
                commandResponse.ResponseData.Take(4).All(x => x == default))
            {
                // If the response data is not valid, we log the error and return null.
                _logger.Debug("U26 Cap Time Could not read. Check the response of EERead.");
                return null;
            }

            // Convert the first 4 bytes of ResponseData from unix time into a DateTime object.
            var returnTime = DateTimeOffset.FromUnixTimeSeconds(commandResponse.ResponseData.ConvertToInteger(startIndex: 0, length: 4)).DateTime;
            return returnTime;
        }
    }
}
