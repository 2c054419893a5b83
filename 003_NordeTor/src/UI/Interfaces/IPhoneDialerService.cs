/*
 * Service contract with a single operation that dials the given phone number.
 */
namespace NordeTor.UI.Interfaces
{
    public interface IPhoneDialerService
    {
        void DialNumber(string phoneNumber);
    }
}
