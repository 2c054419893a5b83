namespace NordeTor.UI.EventArguments
{
    /// <summary>
    /// Title and message for a notification raised to the view.
    /// </summary>
    public class NotificationEventArgs : EventArgs
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets a title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets a message.
        /// </summary>
        public string Message { get; set; }

        #endregion
    }
}
