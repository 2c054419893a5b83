/*
 * Carries whether picker editing started, fixed once the constructor sets it.
 */
namespace NordeTor.BL.Messages
{
    public class PickerEditingStateChangedMessage : NordeTorMessage
    {
        public bool IsEditingStarted { get; private set; }

        public PickerEditingStateChangedMessage(bool isEditingStarted)
        {
            IsEditingStarted = isEditingStarted;
        }
    }
}
