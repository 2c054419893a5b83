using NordeTor.UI.Interfaces;

namespace NordeTor.UI.UWP.Services
{
    /// <summary>
    /// Dialing is a no-op on Windows.
    /// </summary>
    public class PhoneDialerService : IPhoneDialerService
    {
        public void DialNumber(string phoneNumber)
        {
            
        }
    }
}
