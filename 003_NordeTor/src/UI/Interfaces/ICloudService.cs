using LorraVex.Cloud;
using System.Threading.Tasks;

namespace NordeTor.UI.Interfaces
{
    /// <summary>
    /// This is the cloud service itself. NOTE: It is possible to use the SDK directly.
    /// </summary>
    public interface ICloudService
    {
        /// <summary>
        /// The current user account.
        /// </summary>
        IAccount Account { get; }

        /// <summary>
        /// Gets the value of the current Web Service URL.
        /// </summary>
        /// <remarks>
        /// Use this value to bypass all SDK data uploading calls to device service. 
        /// </remarks>
        string WebServiceUrl { get; }

        /// <summary>
        /// Login in the user to the app. Returns true if logged in.
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        Task<CloudResult> Login(string userName, string password, bool isOfflineLogin = false);

        /// <summary>
        /// Generates a password reset request to the selected environment.
        /// </summary>
        /// <param name="keyValuePairs">A dictionary containing the UserName and CurrentEnvironment</param>
        Task<CloudResult> GeneratePasswordResetRequest(System.Collections.Generic.Dictionary<string, object> keyValuePairs);

        /// <summary>
        /// Password reset request for a local account.
        /// </summary>
        Task<CloudResult> GeneratePasswordResetRequestForLocalUser(System.Collections.Generic.Dictionary<string, object> keyValuePairs);

        /// <summary>
        /// Verifies the password reset request.
        /// </summary>
        /// <param name="userName">The user email address</param>
        /// <param name="passwordResetCode">The password reset code</param>
        /// <param name="newPassword">The new password</param>
        /// <returns>Returns true if the password reset was successfully completed.</returns>
        Task<CloudResult> VerifyPasswordResetRequest(string userName, string passwordResetCode, string newPassword);

        /// <summary>
        /// Refreshes/Updates the token. This is generally done on all cloud operations to redatermine the next time the token will need to be updated.
        /// </summary>
        /// <returns></returns>
        Task<CloudResult> RefreshToken();

        /// <summary>
        /// Changes the cloud environment between states (Production, Release Candidate, QA or Development)
        /// </summary>
        /// <param name="newEnvironment"></param>
        void ChangeEnvironment(CloudEnvironment newEnvironment);

        /// <summary>
        /// Logs the user out.
        /// </summary>
        void Logout();

        /// <summary>
        /// Sends the account activation code again.
        /// </summary>
        Task<CloudResult> ResendAccountActivationCode(Dictionary<string, object> keyValuePairs);

        Task<CloudResult> CreateAccount(Dictionary<string, object> keyValuePairs);

        Task<CloudResult> ActivateAccount(Dictionary<string, object> keyValuePairs);

        /// <summary>
        /// Queries the cloud for loggers that match the criteria.
        /// </summary>
        Task<CloudResult> FilterLoggers(Dictionary<string, object> keyValuePairs, string username, string password);

        /// <summary>
        /// Latitude and longitude of the user.
        /// </summary>
        void UpdateUserLocation((double latitude, double longitude) location);

        /// <summary>
        /// Fetches labels for loggers in the account.
        /// </summary>
        Task<CloudResult> GetLoggerLabels(string accountName, DateTime timeOfLastCall, string userName, string password);
    }
}
