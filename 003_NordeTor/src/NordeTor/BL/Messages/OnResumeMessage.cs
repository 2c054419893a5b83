/*
 * An empty NordeTorMessage used only as a resume signal.
 */
using NordeTor.BL.Messages;

namespace NordeTor.BL.Messages
{
    public class OnResumeMessage : NordeTorMessage
    {
    }
}
