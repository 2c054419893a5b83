/*
 * A message carrying a command's name and whether it succeeded.
 */
using LorraVex.Common;

namespace LorraVex.Commands
{
    public class CommandExecutionResultMessage : LorraVexMessege
    {
        public bool Result { get; set; }
        public string CommandExecuted { get; set; }

        public CommandExecutionResultMessage() : base()
        {
        }
    }
}
