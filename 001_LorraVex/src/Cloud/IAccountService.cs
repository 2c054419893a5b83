/*
 * Declares the cloud target enums and the account service contract. The service covers sign-up,
 * online and offline login, token refresh, activation and password reset, and each of these
 * returns a CloudResult. It also switches environments and logs out.
 */
namespace LorraVex.Cloud
{
    /// <summary>
    /// None is 0, so a CloudType field left at its default value means no cloud.
    /// </summary>
    public enum CloudType
    {
        None,
        HOBOlink,
        NGHLHOBOlink
    }

    /// <summary>
    /// Values are implicit, counted from Development as 0, so CustomURL is 6. Inserting or
    /// reordering names renumbers every later value.
    /// </summary>
    public enum CloudEnvironment
    {
        Development, // Development URL
        DevelopmentRC, // Development RC URL
        Prodcution, // Cloud URL
        QA, // QA URL
        StandBy, // Standby URL
        Stagging, // Stagging URL
        CustomURL,
        NHGL_Dev,
        NGHL_Staging,
        NGHL_Production
    }
}

namespace LorraVex.Cloud.Services
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IAccountService
    {
        IAccount Account { get; }

        (double Latitude, double Longitude) UserLocation { get; set; }

        Dictionary<string, string> Urls { get; }

        string WebServiceUrl { get; }

        /// <summary>
        /// The dictionary-based calls take untyped request fields, so the interface fixes no key
        /// names; callers and implementations must agree on them.
        /// </summary>
        Task< CloudResult > CreateAccount(Dictionary<string, object> keyValuePairs);

        Task< CloudResult > Login(string userName, string password);

        /// <summary>
        /// Unlike Login, this returns a CloudResult directly rather than a Task, and the caller
        /// supplies the user id and names.
        /// </summary>
        CloudResult OfflineLogin(string userName, string password, int userId, string firstName, string lastName);

        Task< CloudResult > RefreshToken();

        Task< CloudResult > ActivateAccount(Dictionary<string, object> keyValuePairs);

        Task< CloudResult > GeneratePasswordResetRequest(Dictionary<string, object> keyValuePairs);

        Task< CloudResult > GeneratePasswordResetRequestForLocalUser(Dictionary<string, object> keyValuePairs);

        Task< CloudResult > VerifyPasswordResetRequest(Dictionary<string, object> keyValuePairs);

        Task< CloudResult > ResendAccountActivationCode(Dictionary<string, object> keyValuePairs);

        void SetAccountDetails(IAccount account);

        /// <summary>
        /// customURL is optional and defaults to an empty string, so callers choosing a named
        /// environment can leave it out.
        /// </summary>
        void ChangeEnvironment(CloudEnvironment newEnvironment, string customURL = "");

        void Logout();
    }
}
