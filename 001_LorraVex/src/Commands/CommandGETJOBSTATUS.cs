using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.States;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;
using System;
using System.Linq;
using System.Text;

namespace LorraVex.Commands
{
    /// <summary>
    /// CommandGETJOBSTATUS is responsible to return the job info
    /// </summary>
    public class CommandGETJOBSTATUS : BleCommand
    {
        /// <summary>
        /// Job Id
        /// </summary>
        private readonly uint _jobId;
        /// <summary>
        /// Contains the Job Info
        /// </summary>
        public IJobInfo JobStatus { get; private set; }
        /// <summary>
        /// Constructor to set the data size needed and command bytes.
        /// </summary>
        /// <param name="logger"></param>
        public CommandGETJOBSTATUS(ILogger logger, UInt32 jobId) : base(logger, COMMAND_BYTES.GROUP_COMM_FRONT_BYTE, COMMAND_BYTES.SUB_COMM_BYTE_GETJOBSTATUS)
        {
            CommandName = nameof(CommandGETJOBSTATUS);
            _jobId = jobId;
            // Six bytes are allocated here, but the job id below is written at offsets 5 to 8, so
            // InitializeCommandBytes must reserve more room than this count or the copy will
            // throw.
            int commandByteCnt = 6;
            this.CommandBytes = InitializeCommandBytes(commandByteCnt);
            CommandBytes[METADATA.COMM_BYTE_INDEX_COMMAND] = CommandByte;
            CommandBytes[METADATA.COMM_BYTE_INDEX_SUBCOMMAND] = SubCommandByte;

            // The job id is sent big-endian: on a little-endian host, reversing BitConverter
            // output gives 0x00000102 as 00 00 01 02.
            Array.Copy(BitConverter.GetBytes(jobId).Reverse().ToArray(), 0, CommandBytes, 5, 4);
        }

        /// <summary>
        /// Function to process the response of the sent command.
        /// </summary>
        /// <param name="commandResponse"></param>
        /// <returns></returns>
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if ((commandResponse as CommandResponse).CommandStatus == STATUS_CODES.STATUS_OK)
            {
                // Reply layout: byte 4 is the job type, byte 5 the job state and byte 6 a raw
                // status code.
                var jobType = (JobType)(commandResponse as CommandResponse).ResponseData[4];
                var jobState = (JobState)(commandResponse as CommandResponse).ResponseData[5];
                var status = (byte)(commandResponse as CommandResponse).ResponseData[6];
                _logger.Debug($"{nameof(CommandGETJOBSTATUS)}.{nameof(ProcessCommandResults)}: {jobType}/{jobState}/{status}");
                // JobStatus is only set when the status is OK; after a failed reply it keeps any
                // earlier value or stays null.
                JobStatus = new JobInfo() { JobId = _jobId, JobType = jobType, JobState = jobState, Status = status }; 
            }
            return (commandResponse as CommandResponse).CommandStatus == STATUS_CODES.STATUS_OK;
        }

        /// <summary>
        /// Function return the ParameterInfo.
        /// </summary>
        /// <returns></returns>
        public static string ParameterInfo()
        {
            // Describes the single constructor argument, for use in help or parameter listings.
            return $"jobId : [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.UInt32)}]";
        }
    }
}
