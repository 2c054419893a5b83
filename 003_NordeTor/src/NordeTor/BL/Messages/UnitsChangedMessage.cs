/*
 * Carries the name of the changed property; the value is set only through the constructor.
 */
namespace NordeTor.BL.Messages
{
    public class UnitsChangedMessage
    {
        public string ChangedProperty { get; private set; }

        public UnitsChangedMessage(string changedProperty)
        {
            this.ChangedProperty = changedProperty;
        }
    }
}
