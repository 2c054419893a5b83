using System;

namespace LorraVex.Common.APIExceptions
{
    /// <summary>
    /// Base of the exceptions the SDK throws; ErrorCode tells where in the failing step it
    /// happened (a small number, or the STATUS_CODES value of the failure).
    /// </summary>
    public class APIExceptions : Exception
    {
        public short ErrorCode { get; }

        public APIExceptions(short errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public APIExceptions(STATUS_CODES status, string message) : this((short)status, message)
        {
        }
    }

    /// <summary>
    /// A device command failed or could not be sent.
    /// </summary>
    public class COMMAND_EXCEPTION : APIExceptions
    {
        public COMMAND_EXCEPTION(short errorCode, string message) : base(errorCode, message)
        {
        }

        public COMMAND_EXCEPTION(STATUS_CODES status, string message) : base(status, message)
        {
        }
    }

    /// <summary>
    /// The logger is not connected, or the connection was lost.
    /// </summary>
    public class CONNECT_EXCEPTION : APIExceptions
    {
        public CONNECT_EXCEPTION(short errorCode, string message) : base(errorCode, message)
        {
        }

        public CONNECT_EXCEPTION(STATUS_CODES status, string message) : base(status, message)
        {
        }
    }

    /// <summary>
    /// A configuration (launch) step failed.
    /// </summary>
    public class CONFIGURE_EXCEPTION : APIExceptions
    {
        public CONFIGURE_EXCEPTION(short errorCode, string message) : base(errorCode, message)
        {
        }

        public CONFIGURE_EXCEPTION(STATUS_CODES status, string message) : base(status, message)
        {
        }
    }

    /// <summary>
    /// A device property is missing or invalid.
    /// </summary>
    public class PROPERTY_EXCEPTION : APIExceptions
    {
        public PROPERTY_EXCEPTION(short errorCode, string message) : base(errorCode, message)
        {
        }

        public PROPERTY_EXCEPTION(STATUS_CODES status, string message) : base(status, message)
        {
        }
    }

    /// <summary>
    /// The logger header could not be read or parsed.
    /// </summary>
    public class HEADER_TAG_EXCEPTION : APIExceptions
    {
        public HEADER_TAG_EXCEPTION(short errorCode, string message) : base(errorCode, message)
        {
        }

        public HEADER_TAG_EXCEPTION(STATUS_CODES status, string message) : base(status, message)
        {
        }
    }

    /// <summary>
    /// A firmware image needed for an update is missing.
    /// </summary>
    public class FIRMWARE_NOT_FOUND_EXCEPTION : APIExceptions
    {
        public FIRMWARE_NOT_FOUND_EXCEPTION(short errorCode, string message) : base(errorCode, message)
        {
        }

        public FIRMWARE_NOT_FOUND_EXCEPTION(STATUS_CODES status, string message) : base(status, message)
        {
        }
    }

    /// <summary>
    /// Bluetooth is not ready for scanning or connecting.
    /// </summary>
    public class BLE_READY_EXCEPTION : APIExceptions
    {
        public BLE_READY_EXCEPTION(short errorCode, string message) : base(errorCode, message)
        {
        }

        public BLE_READY_EXCEPTION(STATUS_CODES status, string message) : base(status, message)
        {
        }
    }
}
