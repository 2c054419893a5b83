/*
 * An empty base type for most messages here; it carries no data.
 */
namespace NordeTor.BL.Messages
{
    public class NordeTorMessage
    {
        public NordeTorMessage()
        {
        }
    }
}
