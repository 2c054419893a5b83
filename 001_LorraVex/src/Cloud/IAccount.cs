namespace LorraVex.Cloud
{
    using LorraVex.Cloud.Services;

    /// <summary>
    /// Logged-in cloud account; Status is settable so services can update it as calls succeed or
    /// fail.
    /// </summary>
    public interface IAccount
    {
        long UserId { get; }

        string Username { get; }

        CloudType CloudType { get; }

        CloudConnectionStatus Status { get; set; }

        string AuthToken { get; }

        int PassKey { get; set; }

        string Password { get; set; }
    }

    /// <summary>
    /// No explicit values, so the numbering follows declaration order; inserting a member shifts
    /// every later value.
    /// </summary>
    public enum CloudConnectionStatus
    {
        LoggedIn,
        Invalid_Credentials,
        Forbidden,
        NetworkError,
        ServerError,
        BadRequest,
        WebServiceUnavailable,
        LoggedOut, // This state is only for Remote Access Account
        Validating,
        Unknown,
        Activated,
        NotActivated,
        Locked,
        ResetPasswordRequested,
        VerifiedResetPasswordRequest,
        ActivationCodeRequested,
        Cancelled, // Used for cacelling nuvo Cloud Download
        CompatibleAppNotFound, // User does not have HOBOconnect
        // Results the login, upload and OAuth code reports. No file gives their values: the next
        // ones are assigned.
        LoggingIn,
        Error,
        Failure,
        Disconnected,
        OperationFailure,
        PassWordExpiry,
        EmailConfirmation,
        Reason_NoInternet_NoData,
        HoboFileCorrupted,
        ServerBusy,
        ServerdownWhileRefreshtokenLogin,
        UnexpectedWhileRefreshtokenLogin,
        WrongServicesURL,
        WrongServicesCredentials,
    }
}
