/*
 * Pairs message text with a status and a sub-status, both STATUS_CODES values.
 */
namespace LorraVex.Common
{
    public interface ILorraVexMessage
    {
        string Messege { get; set; }

        STATUS_CODES Status { get; set; }

        STATUS_CODES SubStatus { get; set; }
    }
}
