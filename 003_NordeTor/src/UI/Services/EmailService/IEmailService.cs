using System.Threading.Tasks;

namespace NordeTor.UI.Services.EmailService
{
    /// <summary>
    /// Opens the platform's mail composer.
    /// </summary>
    public interface IEmailService
    {
        /// <summary>
        /// Composes a mail with one attachment to the given recipients.
        /// </summary>
        Task ComposeAndSendEmailWithAttachment(string subject, string body, string filePath, params string[] receipients);
    }
}
