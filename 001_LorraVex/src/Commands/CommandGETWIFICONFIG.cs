/*
 * Asks the gateway device for its Wi-Fi settings and turns the reply into SSID and Password. The
 * private key given to the constructor is held until the response arrives. ProcessCommandResults
 * then runs the response data through KeyProvider with that key, drops the first six bytes and
 * reads the rest as UTF-8 JSON, taking its ssid and password fields. Any exception along the way
 * is logged and reported as false, and a non-OK status returns false without touching either
 * property.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    /// <summary>
    /// Command to read the WiFi configuration of the MOTE 2P.
    /// </summary>
    public class CommandGETWIFICONFIG : GatewayDeviceCommand
    {
        private uint _privateKey;

        /// <summary>
        /// The SSID value to save.
        /// </summary>
        public string SSID
        {
            get;
            private set;
        }

        /// <summary>
        /// The Password value to save.
        /// </summary>
        public string Password
        {
            get;
            private set;
        }

        /// <summary>
        /// Constructor of the Command to read the Wi-Fi configuration.
        /// </summary>
        /// <param name="logger">logger</param>
        /// <param name="privateKey">private key</param>
        public CommandGETWIFICONFIG(ILogger logger, uint privateKey)
        : base(logger, 128, 13)
        {
            CommandName = "CommandGETWIFICONFIG";
            _dataSizeNeeded = 1000;
            CommandBytes = InitializeCommandBytes(2);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            _privateKey = privateKey;
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            CommandResponse commandResultResponse = (CommandResponse)(object)commandResponse;
            //Process the info here
            if (commandResultResponse.CommandStatus == STATUS_CODES.STATUS_OK)
            {
                try
                {
                    // Keeps bytes from index 6 up to ResponseLength, so a ResponseLength of 70
                    // yields at most 64 bytes of JSON text; Take stops early if the transformed
                    // array is shorter.
                    byte[] decryptedResult = new KeyProvider(_logger).EncryptData(commandResultResponse.ResponseData, (int)_privateKey).Skip(6).Take(commandResultResponse.ResponseLength - 6).ToArray();
                    string result = decryptedResult.ConvertBytesToString(Encoding.UTF8);
                    _logger.Debug("CommandGETWIFICONFIG.ProcessCommandResults: Received Wi-Fi config");

                    // Malformed JSON makes JObject.Parse throw, and the catch below turns that
                    // into a false result.
                    dynamic resultJson = JObject.Parse(result);
                    SSID = resultJson.ssid;
                    Password = resultJson.password;
                }
                catch (Exception e)
                {
                    _logger.Debug("CommandGETWIFICONFIG.ProcessCommandResults: Error while extracting the Wi-Fi configuration " + e.ToString() + " " + e.StackTrace);
                    return false;
                }
                return true;
            }

            return false;
        }

        public static string ParameterInfo()
        {
            return $"privateKey : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.UInt32)}]";
        }
    }
}
