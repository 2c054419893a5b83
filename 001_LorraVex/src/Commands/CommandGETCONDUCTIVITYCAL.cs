/*
 * Requests a sensor's factory conductivity calibration by ASCII serial number and decodes the
 * reply as a big-endian 32-bit float. The float is stored as a double.
 */
using LorraVex.Logs;
using System.Text;

namespace LorraVex.Commands
{
    public class CommandGETCONDUCTIVITYCAL : BleCommand
    {
        public double ConductivityFactoryCalValue { get; set; }

        public CommandGETCONDUCTIVITYCAL(ILogger logger, string serialNumber) : base(logger, 0x90, 0x02)
        {
            CommandName = "CommandGETCONDUCTIVITYCAL";
            _dataSizeNeeded = 0x0E;
            // Characters outside ASCII are encoded as '?' by Encoding.ASCII.
            List<byte> bytes = Encoding.ASCII.GetBytes(serialNumber).ToList();
            bytes.Add(0x00);
            bytes.Add(0x07);
            // The two appended bytes are excluded, so this is the serial's length. For "AB12", the
            // list is 41 42 31 32 00 07, the count is 6, the size is 4 and the frame is 10 bytes.
            byte argumentSize = (byte)(bytes.Count - 2);
            
            CommandBytes = InitializeCommandBytes(bytes.Count + 4, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            CommandBytes[5] = 0x00;
            CommandBytes[6] = argumentSize;
            // The serial and its two trailing bytes start at offset 7, after the size bytes at 5
            // and 6.
            Array.Copy(bytes.ToArray(), 0, CommandBytes, 7, bytes.Count);
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            if (commandResponse.CommandStatus == Common.STATUS_CODES.STATUS_OK)
            {
                byte[] factoryConductivityCalArray = new byte[4];
                Array.ConstrainedCopy(commandResponse.ResponseData, 0x04, factoryConductivityCalArray, 0, factoryConductivityCalArray.Length);

                if (BitConverter.IsLittleEndian)
                {
                    // Reversing on little-endian hosts makes the four bytes read as big-endian.
                    // For example, 3F 80 00 00 gives 1.0.
                    Array.Reverse(factoryConductivityCalArray);
                }

                ConductivityFactoryCalValue = BitConverter.ToSingle(factoryConductivityCalArray, 0);
                return true;
            }

            // Failure leaves the previous calibration value in place.
            return false;
        }
    }
}
