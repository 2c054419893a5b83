using LorraVex.Devices;

namespace LorraVex.Common
{
    /// <summary>
    /// Base for operations. The static lock object is shared by every subclass, so operations of
    /// different subclasses serialize against each other.
    /// </summary>
    public class Operation
    {
        // object used for the lock statement in all of our subclasses
        internal static object _operationLock = new object();

		//our reference to an actual device
		protected Device _onsetDevice;

        public Operation()
        {
        }
    }
}
