/*
 * A message with no data, sent only as a signal.
 */
namespace NordeTor.BL.Messages
{
    public class DesktopMainPageLaunchedMessage
    {
    }
}
