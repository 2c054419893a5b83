/*
 * Holds a job's identifier, type, state and raw status byte, which only code in the same assembly
 * can set, and exposes that byte as a JobStatus value.
 */
using System;


using LorraVex.Devices.States;

namespace LorraVex.Devices
{
    public class JobInfo : IJobInfo, IComparable
    {
        public uint JobId { get; internal set; }
        public JobType JobType { get; internal set; }
        public JobState JobState { get; internal set; }
        public byte Status { get; internal set; }

        public int CompareTo(object obj)
        {
            if(obj is IJobInfo)
            {
                var jobInfo = obj as IJobInfo;
                if(JobType != jobInfo.JobType || JobState != jobInfo.JobState || Status != jobInfo.Status)
                {
                    return 0;
                }
                return 1;
            }

            return 0;
        }

        public JobStatus ToJobStatus()
        {
            // The cast does not check the byte, so a value with no named JobStatus member still
            // comes through as that number.
            return (JobStatus)Status;
        }
    }
}
