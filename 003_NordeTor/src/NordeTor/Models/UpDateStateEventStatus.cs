/*
 * Message carrying whether a state event is selected, given at construction.
 */
namespace NordeTor.UI.Models;

public class UpdateStateEventStatus
{
    public bool IsStateEventSelected { get; set; }

    public UpdateStateEventStatus(bool isStateEventSelected)
    {
        IsStateEventSelected = isStateEventSelected;
    }
}
