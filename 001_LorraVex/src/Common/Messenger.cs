/*
 * Exposes a single process-wide PubSub Hub through Current, and the private constructor stops any
 * other instance from being created.
 */
using LorraVex.Devices;
using PubSub;

namespace LorraVex.Common
{
    public class Messenger : Hub
    {
        private Messenger()
        {
        }

        private static Messenger _internal = new Messenger();

        public static Messenger Current {
            get {
                return _internal;
            }
        }
    }
}
