namespace LorraVex.Common
{
	/// <summary>
	/// Values count up from 0 in declaration order, so STATUS_OK is 0 and any inserted member
	/// renumbers everything after it.
	/// </summary>
	public enum STATUS_CODES
	{
		STATUS_OK,
		STATUS_DEVICE_CONNECTION_CLOSED,
		STATUS_DEVICE_CONNECTION_CONNNECTED,
		STATUS_COMMAND_FAILED,
		STATUS_COMMAND_TIMED_OUT,
		STATUS_NOTHING_TO_DO,
		STATUS_DEVICE_NOT_RESPONDING,
		STATUS_DEVICE_CONNECTION_FAILED,
		STATUS_DEVICE_CONNECTION_LOST,
		STATUS_GET_SERVICES_FAILED,
		STATUS_AUTHENTICATION_FAILED,
		STATUS_DEVICE_DISCONNECTED,
		STATUS_INSUFFICIENT_SPACE,
		STATUS_PROPERTY_TAG_PARSING,
		STATUS_INCONSISTENT_STATE,
		STATUS_CANCELLED,
		STATUS_NETWORK_CONNECTION_DISCONNECTED,
		STATUS_NETWORK_CONNECTION_CONNECTED,
		STATUS_INVALID_HOBOTALK_HEADER,
		STATUS_INVALID_HOBOTALK_CRC,
		STATUS_UNEXPECTED_HOBOTALK_RESPONSE,
		STATUS_DEVICE_BUSY,
		STATUS_INSUFFICIENT_PERMISSION,
		STATUS_AUTHENTICATION_REQUIRED,
		STATUS_NOT_CONNECTED,
		STATUS_CANNOT_SEND_COMMAND,
		STATUS_BLUETOOTH_DISCONNECTED,
		DATA_STREAMING_IN_PROGRESS
	}

	/// <summary>
	/// Backed by int, counting from 0; STATUS_OK is 0 and STATUS_INVALID_STATE is 11.
	/// </summary>
	public enum USeriesCommandStatusCode: int
	{
		STATUS_OK,		                // Operation completed successfully
		STATUS_ERROR,		            // Operation failed or input parameters are invalid
		STATUS_UNIMPLEMENTED,		    // Operation is not implemented
		STATUS_INVALID_PARAMETER,		// One of the input parameters is invalid
		STATUS_BUSY,		            // The resource cannot be acquired because it is busy. Try again later.
		STATUS_TIMEOUT,		            // The operation timed out
		STATUS_FULL,		            // The resource cannot be acquired because it is full
		STATUS_OUT_OF_RANGE,		    // The input parameter (e.g. log address) is out of range
		STATUS_CORRUPT,		            // The requested data or resource is corrupt
		STATUS_EMPTY,		            // The requested data or resource is empty
		STATUS_PRESENT,		            // The requested data or resource is present
		STATUS_INVALID_STATE,		    // The operation is not permitted in the current state
		InterferenceDetected,		    // Something blocked the wiper. No file gives the value: the next one is assigned.
	}
}
