namespace LorraVex.Devices.States;

/// <summary>
/// Encapsulates the possible types of a job.
/// This corresponds to the HOBOware operational request type.
/// </summary>
public enum JobType
{
    /// <summary>
    /// None is 0 and means no operation.
    /// </summary>
    None,
    Bootload,
    Create,
    Read,
    Update,
    Delete
}
