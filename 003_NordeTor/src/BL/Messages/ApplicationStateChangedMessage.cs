/*
 * Carries an ApplicationState value, fixed at construction because the property has only a getter.
 */
namespace NordeTor.BL.Messages
{
    public class ApplicationStateChangedMessage : NordeTorMessage
    {
        public ApplicationState State { get; }

        public ApplicationStateChangedMessage(ApplicationState state)
        {
            State = state;
        }
    }
}
