using LorraVex.Devices;
using System;

namespace LorraVex.Sensors
{
  /// <summary>
  /// Represents the state of the sensor operation.
  /// </summary>
  public class SensorOperationStatus : ISensorOperationStatus, IComparable, ICloneable
  {
    /// <summary>
    /// Gets the job identifier.
    /// </summary>
    public uint JobId { get; internal set; }
    /// <summary>
    /// Gets the job information.
    /// </summary>  
    public IJobInfo JobInfo { get; internal set; }

    /// <summary>
    /// Creates a new object from the current object.
    /// </summary>
    /// <returns> A new cloned object.</returns>
    public object Clone()
    {
      // JobInfo is shared by reference with the original, not copied, so the clone sees any change
      // made through it.
      return new SensorOperationStatus { JobId = this.JobId, JobInfo = this.JobInfo };
    }

    /// <summary>
    /// Compares the current state of the sensor operation to the state of the specified sensor operation.
    /// </summary>
    /// <param name="obj">sensor operation's state object to be compared to the current object.</param>
    /// <returns> A value indicating whether the current object has the same state as the specified sensor operation's object.</returns>
    public int CompareTo(object obj)
    {
      // Returns 1 for equal state and 0 otherwise; this is not the usual less/equal/greater
      // ordering, so it is not fit for sorting.
      if (obj is ISensorOperationStatus)
      {
        ISensorOperationStatus temp = obj as ISensorOperationStatus;
        // Equal needs the same JobId and, when this JobInfo is set, a JobInfo.CompareTo result of
        // 1; a null JobInfo here only checks JobId.
        if (this.JobId != temp.JobId ||
          (this.JobInfo != null && this.JobInfo.CompareTo(temp.JobInfo) != 1))
          return 0;
        else
          return 1;
      }
      else
        return 0;
    }
  }
}
