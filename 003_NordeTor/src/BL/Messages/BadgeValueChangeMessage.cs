namespace NordeTor.BL.Messages
{
    public class BadgeValueChangeMessage : NordeTorMessage
    {
        public int Index { get; private set; }
        public string NewBadgeValue { get; private set; }

        /// <summary>
        /// Index picks which badge to update; the value is text, not a count. Without a value the
        /// badge is hidden.
        /// </summary>
        public BadgeValueChangeMessage(int index, string newBadgeValue = null)
        {
            Index = index;
            NewBadgeValue = newBadgeValue;
        }
    }
}
