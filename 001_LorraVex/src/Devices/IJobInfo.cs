/*
 * Describes one device job by id, type, state and a raw byte status; IComparable lets jobs be
 * ordered.
 */
using LorraVex.Devices.States;
using System;

namespace LorraVex.Devices
{
	public interface IJobInfo : IComparable
	{
		uint JobId { get; }

		JobType JobType { get;  }

		JobState JobState { get;  }

		byte Status { get;  }

		JobStatus ToJobStatus();
	}
}
