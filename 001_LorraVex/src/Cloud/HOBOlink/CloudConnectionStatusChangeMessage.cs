/*
 * Message that carries a CloudResult so receivers learn of a change in cloud connection status.
 */
using LorraVex.Common;

namespace LorraVex.Cloud.HOBOlink;

public class CloudConnectionStatusChangeMessage : LorraVexMessege
{
    public CloudResult? AuthResult { get; set; }

    public CloudConnectionStatusChangeMessage(CloudResult authResult)
    {
        AuthResult = authResult;
    }
}
