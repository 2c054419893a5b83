/*
 * A static access point: one PubSub Hub created at type initialization and shared app-wide, plus
 * the AppSession singleton.
 */
namespace NordeTor.BL.Helpers
{
    using PubSub;

    public class GalraLio
    {
        private static Hub _appMessenger = new Hub();

        public static Hub AppMessenger
        {
            get
            {
                return _appMessenger;
            }
        }

        public static AppSession Session
        {
            get
            {
                return AppSession.Current;
            }
        }
    }
}
