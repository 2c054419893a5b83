/*
 * Exception that adds nothing to the base Exception except its message.
 */
namespace NordeTor.UI.Exceptions;

public class WorkItemQueueFullException : Exception
{
    public WorkItemQueueFullException(string message) : base(message)
    {
    }
}
