/*
 * Message type adding no members to LorraVexMessege.
 */
using LorraVex.Common;

namespace LorraVex.Devices.Properties
{
    public class StatusPropertyMessage : LorraVexMessege
    {
    }
}
