namespace LorraVex.Devices.States;

/// <summary>
/// Encapsulates the possible states of a job.
/// </summary>
public enum JobState
{
    /// <summary>
    /// A job starts as Idle, the default value of 0.
    /// </summary>
    Idle,
    InProcess,
    Complete
}
