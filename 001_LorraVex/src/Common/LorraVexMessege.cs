namespace LorraVex.Common
{
    /// <summary>
    /// Base of the messages the SDK publishes: a text with a main and a sub status code.
    /// </summary>
    public class LorraVexMessege : ILorraVexMessage
    {
        public string Messege { get; set; }

        public STATUS_CODES Status { get; set; }

        public STATUS_CODES SubStatus { get; set; }
    }
}
