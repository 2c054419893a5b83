using NordeTor.UI.Services.EmailService;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel.Communication;

namespace NordeTor.UI.UWP.Services
{
    /// <summary>
    /// Defines a class that implements the <see cref="IEmailService"/> interface.
    /// </summary>
    public class EmailService : IEmailService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmailService"/> class.
        /// </summary>
        public EmailService()
        {
        }

        /// <inheritdoc/>
        public async Task ComposeAndSendEmailWithAttachment(string subject, string body, string filePath, params string[] receipients)
        {
            // The recipients array is copied into a new list; an empty array gives a draft with no
            // recipients.
            EmailMessage message = new EmailMessage
            {
                Subject = subject,
                Body = body,
                To = new List<string>(receipients),
            };

            // The check runs before anything is opened, so a missing file throws instead of
            // composing a draft without the attachment.
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("The file to be sent is not present");
            }

            message.Attachments.Add(new EmailAttachment(filePath));

            // Completes once the draft is opened for the user.
            await Email.ComposeAsync(message);
        }
    }
}
