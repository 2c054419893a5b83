/*
 * Configures a gateway's network, cloud credentials, timezone and name by building a list of
 * gateway commands, each tagged with a progress status, and then running that list in three passes
 * over the device connection. The tag decides the pass: Ethernet-tagged commands run first, then
 * Wi-Fi and network-wait tagged ones, then everything else, and the last pass runs only after a
 * network check has reported a connection. Check commands are polled in retry loops with fixed
 * delays. Every progress step mutates one shared status object, publishes it through the messenger
 * and returns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Devices.Connection;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Devices.Configuration.Gateway {
	/// <summary>
	/// One instance serves every caller, so all operations write into the same status object and
	/// the same test flags. The public operations stop the gateway's keep-alive task while they run
	/// and restart it in a finally block.
	/// </summary>
	public class ConfigureGatewayOperation {

        /// <summary>
        /// Poll interval in milliseconds between Wi-Fi connection checks. With six tries this gives
        /// roughly 18 seconds before giving up.
        /// </summary>
        private const int WAIT_FOR_WIFI_ROUTER_CONNECTION_TIME = 3 * 1000;
        /// <summary>
        /// Delay in milliseconds between network-test result polls, giving about 14 × 5 s = 70 s at
        /// most. It is also the settle time after Commit in ConfigureMXGateway.
        /// </summary>
        private const int WAIT_FOR_NETWORK_CONNECTION_TIME = 5 * 1000;
        /// <summary>
        /// Delay in milliseconds between IP address polls, giving about 5 × 2 s = 10 s at most.
        /// </summary>
        private const int WAIT_FOR_IP_ADDRESS_TIME = 2 * 1000;

        /// <summary>
        /// Created by Instance on first access and reused afterwards.
        /// </summary>
        private static ConfigureGatewayOperation instance;
        /// <summary>
        /// Maximum number of times the network-test result is requested in both network status
        /// helpers. This counts all attempts, including the first: the do-while stops once tries
        /// reaches this value.
        /// </summary>
        private int allowedNetworConnectionRetries = 14;
        /// <summary>
        /// Maximum number of IP address check executions, counting the first.
        /// </summary>
        private int allowedWifiIPAddressRetries = 5;
        /// <summary>
        /// Maximum number of Wi-Fi connection check executions, counting the first.
        /// </summary>
        private int allowedWifiConnectionTries = 6;
        /// <summary>
        /// The single status object that every notification overwrites, publishes and returns. A
        /// caller that keeps a returned reference will see later notifications written into it.
        /// </summary>
        private ConfigurationProgressStatus _configurationProgressStatus = new ConfigurationProgressStatus();

        /// <summary>
        /// Set only while a network test runs and reset to Unknown in that test's finally block.
        /// Each notification copies it.
        /// </summary>
        private GatewayNetworkType _networkConfigurationType = GatewayNetworkType.Unknown;
        private bool _isNetworkConfiguration;
        /// <summary>
        /// True only while a network test operation runs, so published statuses from a test can be
        /// told apart from configuration ones.
        /// </summary>
        private bool _isNetworkTest;
        private ILogger _logger;

        private ConfigureGatewayOperation()
        {
            // Resolved once through NorsaFen.Current with an empty name key. The same logger is
            // handed to every command this class creates.
            _logger = NorsaFen.Current.GetInstance<ILogger>("");
        }

        public static ConfigureGatewayOperation Instance
        {
            get
            {
                if (instance == null)
                {
                    // Later calls return this same object, so the shared status and flags persist
                    // across operations.
                    instance = new ConfigureGatewayOperation();
                }
                return instance;
            }
        }

        /// <summary>
        /// Runs the whole configuration on a thread-pool task. It completes with a status for
        /// command failures, cancellation and exceptions raised inside the try block. The returned
        /// object is the shared status instance, not a copy.
        /// </summary>
        public Task<ConfigurationProgressStatus> ConfigureMXGateway(IDevice device, CancellationToken token)
        {
            return Task.Run(async () =>
            {
                _logger.Debug("ConfigureGateway: Started");                
                float currentPercentage = 0;
                var commandsList = new List<Tuple<GatewayDeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>>();
                // This cast runs before the try block. A device that is not a Device therefore
                // faults the returned task instead of producing an error status, and the finally
                // block does not run.
                var gateway = (Device)device;
                // Stays UNKNOWN until both network passes have finished, so every progress
                // notification published during those passes carries UNKNOWN.
                ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS networkStatus = ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.UNKNOWN;
                try
                {
                    // OnsetDevice is assigned only here and NotifyConfigurationStatus never resets
                    // it. Later network tests therefore publish with this gateway still attached.
                    _configurationProgressStatus.OnsetDevice = gateway;
                    // Keep-alive is stopped before any command is sent. The finally block restarts
                    // it on every exit path, including the early returns below.
                    if (gateway.KeepAliveOperation != null)
                    {
                        await gateway.KeepAliveOperation.StopTask();
                    }
                    // This check comes after keep-alive is stopped, so even an already-cancelled
                    // token goes through the finally block that restarts keep-alive.
                    token.ThrowIfCancellationRequested();

                    NotifyConfigurationStatus(
                        commandName: "",
                        progressState: ConfigurationProgressStatus.PROGRESS_STATE.STARTED,
                        returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.STARTED,
                        progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE);

                    // The account is required even when the organisation-token branch below is
                    // taken, because this check comes first. Without it the operation ends before
                    // any command is built.
                    var account = NorsaFen.Current.CloudManager.HOBOlink.Account;
                    if (account == null)
                    {
                        return NotifyConfigurationStatus(
                            commandName: "",
                            progressState: ConfigurationProgressStatus.PROGRESS_STATE.ERROR,
                            returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.HOBOLINK_ACCOUNT_NOT_CONFIGIRED_ERROR,
                            progressError: ConfigurationProgressStatus.PROGRESS_ERROR.COMMAND_FAILED);
                    }
                    // The credentials are stored as gateway properties because the
                    // account-credentials builder reads them back through the gateway indexer.
                    // Reading the password needs a cast to the concrete account type.
                    gateway["HOBOLinkUserName"] = DevicePropertyBuilder.Build("HOBOLinkUserName", account.Username, PropertyType.Configurable, false, false);
                    gateway["HOBOLinkPassword"] = DevicePropertyBuilder.Build("HOBOLinkUserName", ((Cloud.HOBOlink.HOBOlinkAccount)account).Password, PropertyType.Configurable, false, false);
                    // Only one of these two values is changed by the passes below, because only
                    // one network type's commands are built. The other stays UNKNOWN.
                    ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS wifiStatus = ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.UNKNOWN;
                    ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS ethernetStatus = ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.UNKNOWN;
                    
                    #region Add commands to our total to execute
                    // Any network type other than Ethernet or WIFI adds no network commands. Both
                    // statuses then stay UNKNOWN, and the operation fails with
                    // CONFIGURATION_FAILED before any credentials are sent.
                    switch (device.Properties.SelectedNetworkType.Value)
                    {
                        case GatewayNetworkType.Ethernet:
                            GetEthernetConfigCommands(device, token, commandsList);
                            break;
                        case GatewayNetworkType.WIFI:
                            GetWifiConfigCommands(device, token, commandsList);
                            break;
                    }

                    // Exactly one credential set is queued: either the organisation token and id,
                    // or the account username and password. Both sets end in AUTHCREDS and carry a
                    // tag that places them in the third pass.
                    if (NorsaFen.IsNghlUser)
                    {
                        GetNGHLCredentialsCommands(device, token, commandsList);
                    }
                    else
                    {
                        GetHOBOLinkCredentialsCommands(device, token, commandsList);
                    }

                    // Timezone and name commands are always built here, and their data encrypted,
                    // even when the third pass later skips the name commands.
                    GetTimezoneInformationCommands(device, token, commandsList);
                    GetGatewayNameCommands(device, token, commandsList);
                    // These two finalising commands are queued last, so the third pass sends them
                    // after credentials, timezone and name.
                    commandsList.Add(Tuple.Create(
                        (GatewayDeviceCommand)new CommandCONFIGUREGATEWAY(_logger),
                        ConfigurationProgressStatus.CONFIGURE_STATUS.FINAlISING_CONFIGURATION));
                    commandsList.Add(Tuple.Create(
                        (GatewayDeviceCommand)new CommandSTARTGATEWAY(_logger),
                        ConfigurationProgressStatus.CONFIGURE_STATUS.FINAlISING_CONFIGURATION));

                    // Every queued command counts as one step, including skipped name commands, so
                    // the three passes together reach about 100. Example: 20 commands give 5%
                    // each. The list always holds at least the two finalising commands, so the
                    // divisor is never zero.
                    float percentageStep = 100f / commandsList.Count;
                    // Where is deferred, so this query is re-evaluated each time it is enumerated,
                    // including in the Contains checks of the third pass. It selects by tag alone,
                    // so any command tagged CONFIGURING_ETHERNET runs here wherever it sits in the
                    // list.
                    IEnumerable<Tuple<GatewayDeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>> etherNetConfigurationCommands =
                        commandsList.Where(c => c.Item2 == ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_ETHERNET);
                    foreach (var command in etherNetConfigurationCommands)
                    {
                        // The network-test result is polled through its retry helper rather than
                        // run once. The outcome is kept in ethernetStatus and never aborts this
                        // pass; a failed check still advances progress and is judged only after
                        // both passes.
                        if (command.Item1.GetType() == typeof(CommandCHECKNETWORKTESTCOMMAND))
                        {
                            ethernetStatus = await CheckEthernetNetworkStatusCommand(gateway, token, (CommandCHECKNETWORKTESTCOMMAND)command.Item1);
                        }
                        else
                        {
                            // Every other command must succeed at transport level (CommandStatus)
                            // and at gateway level (GatewayResponseCode). If either fails, the
                            // whole operation ends with COMMAND_FAILED.
                            var response = await gateway.ExecuteCommand(command.Item1, token);
                            if (response.CommandStatus != STATUS_CODES.STATUS_OK || command.Item1.GatewayResponseCode != GATEWAY_RESPONSE_CODE.OK)
                            {
                                _logger.Debug($"ConfigureGatewayOperation: Error while executing command: {command.Item1.CommandName}, " +
                                    $"Status: {response.CommandStatus}, Gateway Response Code: {command.Item1.GatewayResponseCode}, Response <{response.ResponseData}>");

                                return NotifyConfigurationStatus(
                                        commandName: "",
                                        progressState: ConfigurationProgressStatus.PROGRESS_STATE.ERROR,
                                        returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.COMMAND_FAILED,
                                        progressError: ConfigurationProgressStatus.PROGRESS_ERROR.COMMAND_FAILED,
                                        networkStatus: networkStatus);
                            }
                        }

                        // Progress advances one step per command, including check commands whose
                        // result was a failure.
                        currentPercentage += percentageStep;
                        NotifyConfigurationStatus(
                            commandName: command.Item1.CommandName,
                            progressState: ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                            returnedStatus: command.Item2,
                            progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                            exceptionMessage: string.Empty,
                            networkStatus: networkStatus,
                            progressPercentage: currentPercentage);
                    }

                    // This query is tag-based like the Ethernet one. The three tags cover every
                    // command GetWifiConfigCommands adds, so the Wi-Fi TESTNETWORKCOMMAND also
                    // lands here and runs through the plain execute branch.
                    IEnumerable<Tuple<GatewayDeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>> wifiConfigurationCommands =
                        commandsList.Where(c => c.Item2 == ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_WIFI
                        || c.Item2 == ConfigurationProgressStatus.CONFIGURE_STATUS.WIFI_WAITING_FOR_IP_ADDRESS
                        || c.Item2 == ConfigurationProgressStatus.CONFIGURE_STATUS.WAITING_FOR_NETWORK);
                    foreach (var command in wifiConfigurationCommands)
                    {
                        // Each check overwrites wifiStatus and none of them stops the pass. The
                        // value left for the final decision therefore comes from the last check
                        // that runs, the network-test result; an earlier invalid-credentials or IP
                        // failure shows up only in the notification it published.
                        if (command.Item1.GetType() == typeof(CommandCHECKWIFICONNECTION))
                        {
                            wifiStatus = await CheckIfWifiConnected(gateway, token, (CommandCHECKWIFICONNECTION)command.Item1);
                        }
                        else if (command.Item1.GetType() == typeof(CommandCHECKWIFIIPADDRESS))
                        {
                            wifiStatus = await CheckIfIpAddressAssigned(gateway, token, (CommandCHECKWIFIIPADDRESS)command.Item1);
                        }
                        else if (command.Item1.GetType() == typeof(CommandCHECKNETWORKTESTCOMMAND))
                        {
                            wifiStatus = await CheckWifiNetworkStatusCommand(gateway, token, (CommandCHECKNETWORKTESTCOMMAND)command.Item1);
                        }
                        else
                        {
                            // Same two-level success rule as the Ethernet pass: transport status
                            // and gateway response code must both be OK.
                            var response = await gateway.ExecuteCommand(command.Item1, token);
                            if (response.CommandStatus != STATUS_CODES.STATUS_OK || command.Item1.GatewayResponseCode != GATEWAY_RESPONSE_CODE.OK)
                            {
                                _logger.Debug($"ConfigureGatewayOperation: Error while executing command: {command.Item1.CommandName}, " +
                                    $"Status: {response.CommandStatus}, Gateway Response Code: {command.Item1.GatewayResponseCode}, Response <{response.ResponseData}>");

                                return NotifyConfigurationStatus(
                                        commandName: "",
                                        progressState: ConfigurationProgressStatus.PROGRESS_STATE.ERROR,
                                        returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.COMMAND_FAILED,
                                        progressError: ConfigurationProgressStatus.PROGRESS_ERROR.COMMAND_FAILED,
                                        networkStatus: networkStatus);
                            }
                        }

                        currentPercentage += percentageStep;
                        NotifyConfigurationStatus(
                            commandName: command.Item1.CommandName,
                            progressState: ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                            returnedStatus: command.Item2,
                            progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                            exceptionMessage: string.Empty,
                            networkStatus: networkStatus,
                            progressPercentage: currentPercentage);
                    }

                    // The two statuses are combined with a bitwise OR for reporting. The pass/fail
                    // decision below compares each one separately, not this combined value.
                    networkStatus = ethernetStatus | wifiStatus;
                    _logger.Debug($"Ethernet : {ethernetStatus}, Wi-Fi: {wifiStatus}, networkStatus: {networkStatus}");
                    // Configuration continues only if a network check returned exactly
                    // ETHERNET_CONNECTED or WIFI_CONNECTED. Otherwise nothing from the third pass,
                    // credentials included, reaches the gateway.
                    if (!(ethernetStatus == ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.ETHERNET_CONNECTED) && !(wifiStatus == ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.WIFI_CONNECTED))
                    {
                        return NotifyConfigurationStatus(
                            commandName: "",
                            progressState: ConfigurationProgressStatus.PROGRESS_STATE.ERROR,
                            returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURATION_FAILED,
                            progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                            networkStatus: networkStatus);
                    }

                    // The third pass walks the list in build order and runs only commands outside
                    // both network queries: credentials, timezone, name and the two finalising
                    // commands.
                    for (var i =0; i < commandsList.Count; i++)
                    {
                        if (!etherNetConfigurationCommands.Contains(commandsList[i]) && !wifiConfigurationCommands.Contains(commandsList[i]))
                        {
                            // Name commands are sent only when the Description property is
                            // modified. Otherwise each one is skipped, but progress still
                            // advances, so the bar reaches 100 either way.
                            if (commandsList[i].Item2 != ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_NAME || CheckIfBasicConfigurationChanged(gateway))
                            {
                                var response = await gateway.ExecuteCommand(commandsList[i].Item1, token);
                                // A failure here stops the operation, so commands queued after the
                                // failed one are never sent.
                                if (response.CommandStatus != STATUS_CODES.STATUS_OK || commandsList[i].Item1.GatewayResponseCode != GATEWAY_RESPONSE_CODE.OK)
                                {
                                    _logger.Debug($"ConfigureGatewayOperation : Error while executing command: {commandsList[i].Item1.CommandName} , " +
                                        $"Status: {response.CommandStatus}, Gateway Response Code: {commandsList[i].Item1.GatewayResponseCode}, Response <{response.ResponseData}>");

                                    return NotifyConfigurationStatus(
                                        commandName: "",
                                        progressState: ConfigurationProgressStatus.PROGRESS_STATE.ERROR,
                                        returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.COMMAND_FAILED,
                                        progressError: ConfigurationProgressStatus.PROGRESS_ERROR.COMMAND_FAILED,
                                        networkStatus: networkStatus);
                                }
                            }

                            currentPercentage += percentageStep;
                            NotifyConfigurationStatus(
                                commandName: commandsList[i].Item1.CommandName,
                                progressState: ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                                returnedStatus: commandsList[i].Item2,
                                progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                                exceptionMessage: string.Empty,
                                networkStatus: networkStatus,
                                progressPercentage: currentPercentage);
                        }
                    }
                    #endregion

                    // Commit is reached only when every command has succeeded. Each early return
                    // above leaves property changes uncommitted.
                    gateway.Properties.Commit();

                    // This delay takes no token, so a cancellation during it is observed only by
                    // later calls that take the token.
                    await Task.Delay(WAIT_FOR_NETWORK_CONNECTION_TIME);
                    var gatewayPropertiesOperation = new GatewayPropertiesOperation(_logger);
                    // Reads the gateway's properties back after configuration. An exception here
                    // is reported as UNKNOWN_ERROR, even though every command has already
                    // succeeded and Commit has run.
                    await gatewayPropertiesOperation.GetProperties(gateway, token);

                    return NotifyConfigurationStatus(
                        commandName: "Configuration Complete",
                        progressState: ConfigurationProgressStatus.PROGRESS_STATE.FINISHED,
                        returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURATION_COMPLETED,
                        progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                        networkStatus: networkStatus);
                }
                catch (OperationCanceledException ex)
                {
                    // Cancellation raised by any token check or token-aware call lands here,
                    // whether in list building or in any pass. It is reported as CANCELLED with
                    // the exception message.
                    _logger.Debug($"ConfigureGateway: Gateway #" + gateway.Properties.SerialNumber.Value + " Configuration cancelled ");
                    return NotifyConfigurationStatus(
                        commandName: "",
                        progressState: ConfigurationProgressStatus.PROGRESS_STATE.CANCELLED,
                        returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.CANCELLED,
                        progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                        exceptionMessage: ex.Message,
                        networkStatus: networkStatus);
                }
                catch (Exception ex)
                {
                    // Any other exception is reported as UNKNOWN_ERROR. The stack trace, not the
                    // message, is passed as exceptionMessage.
                    _logger.Debug($"ConfigureGateway: Caught exception {ex.Message} {ex.StackTrace} configuring device");
                    return NotifyConfigurationStatus(
                        commandName: "",
                        progressState: ConfigurationProgressStatus.PROGRESS_STATE.ERROR,
                        returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.UNKNOWN_ERROR,
                        progressError: ConfigurationProgressStatus.PROGRESS_ERROR.EXCEPTIONCAUGHT,
                        exceptionMessage: ex.StackTrace,
                        networkStatus: networkStatus);
                }
                finally
                {
                    _logger.Debug("ConfigureGateway: Exiting");
                    // Runs on every path once the try block was entered, so keep-alive resumes
                    // after success, failure, cancellation or an exception.
                    if (gateway.KeepAliveOperation != null)
                    {
                        await gateway.KeepAliveOperation.StartTask();
                    }
                }
            });
        }

        /// <summary>
        /// Sends a string to the gateway immediately instead of queuing it. The UTF-8 bytes are
        /// encrypted with the gateway's private key and sent as numbered SETDATA packets of at most
        /// 10 bytes; for example, 23 encrypted bytes go out as packets 1, 2 and 3 holding 10, 10
        /// and 3 bytes. It stops at the first packet that fails at either level and returns false
        /// with that packet's codes. If every packet succeeds, or the encrypted array is empty, it
        /// returns true with OK codes.
        /// </summary>
        private async Task<(bool, STATUS_CODES, GATEWAY_RESPONSE_CODE)> GenerateSetDataCommands(IDevice device, string data)
        {
            var gateway = (Device)device;
            var encryptedBytes = UtilityMethods.EncryptData(Encoding.UTF8.GetBytes(data), gateway.PrivateKey);
            bool result = true;
            STATUS_CODES commandStatusCode = STATUS_CODES.STATUS_OK;
            GATEWAY_RESPONSE_CODE gatewayResponseCode = GATEWAY_RESPONSE_CODE.OK;
            int currentPacket = 1;
            int ExpectedPacketSize = 10;
            int currentIndex = 0;
            int lengthOfData = encryptedBytes.Length;
            while (currentIndex < lengthOfData)
            {
                var packetSize = Math.Min(ExpectedPacketSize, lengthOfData - currentIndex);
                var setDataCommand = new CommandSETDATA(_logger, encryptedBytes.Skip(currentIndex).Take(packetSize).ToArray(), currentPacket);
                // Sent with CancellationToken.None, so an upload already under way cannot be
                // cancelled through a token.
                var response = await gateway.ExecuteCommand(
                        setDataCommand,
                        CancellationToken.None);
                if (response.CommandStatus != STATUS_CODES.STATUS_OK || setDataCommand.GatewayResponseCode != GATEWAY_RESPONSE_CODE.OK)
                {
                    commandStatusCode = response.CommandStatus;
                    gatewayResponseCode = setDataCommand.GatewayResponseCode;
                    result = false;
                    break;
                }
                // The packet number starts at 1 and rises by one per packet, independent of the
                // byte offset.
                ++currentPacket;
                currentIndex += packetSize;

            }
            return (result, commandStatusCode, gatewayResponseCode);
        }

        /// <summary>
        /// Runs an Ethernet network test on a thread-pool task. It starts the gateway's test, polls
        /// the result without the helper's own notifications, and reports the outcome in the
        /// GatewayNetworkStatus of a FINISHED status.
        /// </summary>
        public Task<ConfigurationProgressStatus> ExecuteNetworkTestCommandForEthernet(IDevice device, CancellationToken token)
        {
            return Task.Run(async () =>
            {
                var gateway = (Device)device;
                // Set before the try block so that every notification published during the test
                // carries the test flag and the Ethernet type, including error and cancel
                // notifications. The finally block resets both.
                _isNetworkTest = true;
                _networkConfigurationType = GatewayNetworkType.Ethernet;

                try
                {
                    token.ThrowIfCancellationRequested();
                    if (gateway.KeepAliveOperation != null)
                    {
                        await gateway.KeepAliveOperation.StopTask();
                    }

                    var testNetworkCommand = new CommandTESTNETWORKCOMMAND(_logger);
                    NotifyConfigurationStatus(
                        commandName: testNetworkCommand.CommandName,
                        progressState: ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                        returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.WAITING_FOR_NETWORK,
                        progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE);
                    var response = await gateway.ExecuteCommand(testNetworkCommand, token);
                    // Only the transport status is checked here. The test command's
                    // GatewayResponseCode is not consulted, unlike the command checks in
                    // ConfigureMXGateway.
                    if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        _logger.Debug($"Ethernet Test Connection: Command {testNetworkCommand.CommandName} failed");
                        return NotifyConfigurationStatus(
                            commandName: testNetworkCommand.CommandName,
                            progressState: ConfigurationProgressStatus.PROGRESS_STATE.ERROR,
                            returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.COMMAND_FAILED,
                            progressError: ConfigurationProgressStatus.PROGRESS_ERROR.COMMAND_FAILED);
                    }
                    token.ThrowIfCancellationRequested();

                    var checkNetworkTestCommand = new CommandCHECKNETWORKTESTCOMMAND(_logger);
                    NotifyConfigurationStatus(
                        commandName: checkNetworkTestCommand.CommandName,
                        progressState: ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                        returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.VERIFYING_ETHERNETCONNECTION,
                        progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE);
                    // publishNotification is false, so the helper's intermediate Ethernet
                    // notifications are suppressed and only the final notification below is
                    // published.
                    var result = await CheckEthernetNetworkStatusCommand(gateway, token, checkNetworkTestCommand, false);

                    // FINISHED is returned whether or not a connection was found. The outcome is
                    // in GatewayNetworkStatus: ETHERNET_CONNECTED, ETHERNET_NOT_CONNECTED,
                    // NETWORK_CONNECTION_TIME_OUT or CONFIGURATION_FAILED.
                    return NotifyConfigurationStatus(
                        commandName: checkNetworkTestCommand.CommandName,
                        progressState: ConfigurationProgressStatus.PROGRESS_STATE.FINISHED,
                        returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.ETHERNETCONNECTION_VERIFICATION_COMPLETED,
                        progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                        networkStatus: result);
                }
                catch (OperationCanceledException ex)
                {
                    _logger.Debug("Ethernet Test Connection Operation Cancelled: " + ex.Message);
                    // commandName only reaches the log, so this literal does not appear in the
                    // published status.
                    return NotifyConfigurationStatus(
                        commandName: "CommandCHECKNETWORKTESTCOMMAND",
                        progressState: ConfigurationProgressStatus.PROGRESS_STATE.CANCELLED,
                        returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.CANCELLED,
                        progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                        exceptionMessage: ex.Message);

                }
                catch (Exception ex)
                {
                    _logger.Error(ex.Message);
                    return NotifyConfigurationStatus(
                        commandName: string.Empty,
                        progressState: ConfigurationProgressStatus.PROGRESS_STATE.ERROR,
                        returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.UNKNOWN_ERROR,
                        progressError: ConfigurationProgressStatus.PROGRESS_ERROR.EXCEPTIONCAUGHT,
                        exceptionMessage: ex.Message);
                }
                finally
                {
                    // Keep-alive is restarted and the test flags cleared on every exit path. A
                    // later configuration run therefore publishes with IsNetworkTest false and the
                    // type Unknown.
                    if (gateway.KeepAliveOperation != null)
                    {
                        await gateway.KeepAliveOperation.StartTask();
                    }

                    _isNetworkTest = false;
                    _networkConfigurationType = GatewayNetworkType.Unknown;
                }
            });
        }

        /// <summary>
        /// Wi-Fi counterpart of the Ethernet test, with the same flow. The difference is that the
        /// result is polled with publishNotification true, so its failure and timeout notifications
        /// are published before the final FINISHED one.
        /// </summary>
        public Task<ConfigurationProgressStatus> ExecuteNetworkTestCommandForWifi(IDevice device, CancellationToken token)
        {
            return Task.Run(async () =>
            {
                var gateway = (Device)device;
                _isNetworkTest = true;
                // Marks every notification from this run as a Wi-Fi test until the finally block
                // resets it.
                _networkConfigurationType = GatewayNetworkType.WIFI;

                try
                {
                    token.ThrowIfCancellationRequested();
                    if (gateway.KeepAliveOperation != null)
                    {
                        await gateway.KeepAliveOperation.StopTask();
                    }
                    var testNetworkCommand = new CommandTESTNETWORKCOMMAND(_logger);
                    NotifyConfigurationStatus(
                        commandName: testNetworkCommand.CommandName,
                        progressState: ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                        returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.WAITING_FOR_NETWORK,
                        progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE);
                    var response = await gateway.ExecuteCommand(testNetworkCommand, token);
                    if (response.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        _logger.Debug($"ApplyWIFIConfig: Command {testNetworkCommand.CommandName} failed");
                        return NotifyConfigurationStatus(
                            commandName: testNetworkCommand.CommandName,
                            progressState: ConfigurationProgressStatus.PROGRESS_STATE.ERROR,
                            returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.COMMAND_FAILED,
                            progressError: ConfigurationProgressStatus.PROGRESS_ERROR.COMMAND_FAILED);
                    }
                    token.ThrowIfCancellationRequested();

                    var checkNetworkTestCommand = new CommandCHECKNETWORKTESTCOMMAND(_logger);
                    NotifyConfigurationStatus(
                        commandName: checkNetworkTestCommand.CommandName,
                        progressState: ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                        returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.VERIFYING_WIFICONNECTION,
                        progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE);
                    // The result is WIFI_CONNECTED, WIFI_NOT_CONNECTED,
                    // NETWORK_CONNECTION_TIME_OUT or CONFIGURATION_FAILED, and it is carried in
                    // the GatewayNetworkStatus of the FINISHED status below.
                    var result = await CheckWifiNetworkStatusCommand(gateway, token, checkNetworkTestCommand, true);
                    return NotifyConfigurationStatus(
                        commandName: checkNetworkTestCommand.CommandName,
                        progressState: ConfigurationProgressStatus.PROGRESS_STATE.FINISHED,
                        returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.WIFICONNECTION_VERIFICATION_COMPLETED,
                        progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                        networkStatus: result);
                }
                catch (OperationCanceledException ex)
                {
                    _logger.Debug("WIFI Test Connection Operation Cancelled: " + ex.Message);
                    return NotifyConfigurationStatus(
                        commandName: "CommandCHECKNETWORKTESTCOMMAND",
                        progressState: ConfigurationProgressStatus.PROGRESS_STATE.CANCELLED,
                        returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.CANCELLED,
                        progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                        exceptionMessage: ex.Message);

                }
                catch (Exception ex)
                {
                    // Any other exception logs only its message and reports UNKNOWN_ERROR, with
                    // the test flags still set in that notification.
                    _logger.Error(ex.Message);
                    return NotifyConfigurationStatus(
                        commandName: string.Empty,
                        progressState: ConfigurationProgressStatus.PROGRESS_STATE.ERROR,
                        returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.UNKNOWN_ERROR,
                        progressError: ConfigurationProgressStatus.PROGRESS_ERROR.EXCEPTIONCAUGHT,
                        exceptionMessage: ex.Message);
                }
                finally
                {
                    if (gateway.KeepAliveOperation != null)
                    {
                        await gateway.KeepAliveOperation.StartTask();
                    }

                    // Same reset as the Ethernet test, so the flags never outlive this operation.
                    _isNetworkTest = false;
                    _networkConfigurationType = GatewayNetworkType.Unknown;
                }
            });
        }

        /// <summary>
        /// Queues the account credentials for the third pass: username data packets then
        /// SETUSERNAME, password data packets then SETPASSWORD, and finally AUTHCREDS. Each set
        /// command directly follows the SETDATA packets of its own value, so the order of these
        /// appends must be kept. Every entry shares one account tag, which keeps them out of both
        /// network passes.
        /// </summary>
        private void GetHOBOLinkCredentialsCommands(IDevice device, CancellationToken token,
                                                    List<Tuple<GatewayDeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>> commandsList)
        {
            var gateway = (Device)device;

            // Encryption happens now, at build time, with the gateway's current private key. The
            // packets are only sent later, by ConfigureMXGateway.
            var commandsSETDATA = GenerateSetDataCommands(gateway, gateway["HOBOLinkUserName"].ToString(),
                ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_HOBOLINK_ACCOUNT);
            AddDataCommandsToCommandList(commandsList, commandsSETDATA, token);
            _logger.Debug($"ConfigureGatewayOperation.SetHOBOLinkCredentials.CommandSETDATA : Creating Commands for HOBOLinkUserName {gateway["HOBOLinkUserName"]}");
            // These token checks only make list building cancellable; this method sends nothing to
            // the gateway.
            token.ThrowIfCancellationRequested();

            commandsList.Add(Tuple.Create(
                    (GatewayDeviceCommand)new CommandSETUSERNAME(_logger),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_HOBOLINK_ACCOUNT));
            token.ThrowIfCancellationRequested();

            commandsSETDATA = GenerateSetDataCommands(gateway, gateway["HOBOLinkPassword"].ToString(),
                ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_HOBOLINK_ACCOUNT);
            AddDataCommandsToCommandList(commandsList, commandsSETDATA, token);
            token.ThrowIfCancellationRequested();

            commandsList.Add(Tuple.Create(
                    (GatewayDeviceCommand)new CommandSETPASSWORD(_logger),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_HOBOLINK_ACCOUNT));
            commandsList.Add(Tuple.Create(
                    (GatewayDeviceCommand)new CommandAUTHCREDS(_logger),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_HOBOLINK_ACCOUNT));
        }

        /// <summary>
        /// Same data-then-set-command pattern as the account builder, using NorsaFen's values under
        /// the same tag. The current organisation gateway token is followed by SETTOKEN, the
        /// organisation id by SETORGANIZATIONID, and the set ends with AUTHCREDS.
        /// </summary>
        private void GetNGHLCredentialsCommands(IDevice device, CancellationToken token,
                                                    List<Tuple<GatewayDeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>> commandsList)
        {
            var gateway = (Device)device;

            // Both values go through ToString before UTF-8 encoding and encryption, so their
            // string form is what gets packetised.
            var commandsSETDATA = GenerateSetDataCommands(gateway, NorsaFen.CurrentNghlOrgGatewayToken.ToString(),
                ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_HOBOLINK_ACCOUNT);
            AddDataCommandsToCommandList(commandsList, commandsSETDATA, token);
            _logger.Debug("ConfigureGatewayOperation.SetHOBOLinkCredentials.CommandSETDATA : Creating Commands for GatewayToken");
            token.ThrowIfCancellationRequested();

            commandsList.Add(Tuple.Create(
                    (GatewayDeviceCommand)new CommandSETTOKEN(_logger),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_HOBOLINK_ACCOUNT));
            token.ThrowIfCancellationRequested();

            commandsSETDATA = GenerateSetDataCommands(gateway, NorsaFen.NghlCurrentOrgUuid.ToString(),
                ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_HOBOLINK_ACCOUNT);
            AddDataCommandsToCommandList(commandsList, commandsSETDATA, token);
            _logger.Debug("ConfigureGatewayOperation.SetHOBOLinkCredentials.CommandSETDATA : Creating Commands for Gateway NGHLOrganisationId");
            token.ThrowIfCancellationRequested();

            commandsList.Add(Tuple.Create(
                    (GatewayDeviceCommand)new CommandSETORGANIZATIONID(_logger),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_HOBOLINK_ACCOUNT));
            commandsList.Add(Tuple.Create(
                    (GatewayDeviceCommand)new CommandAUTHCREDS(_logger),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_HOBOLINK_ACCOUNT));
        }

        /// <summary>
        /// Queues the timezone id as data packets followed by one SENDTIMEZONE command carrying the
        /// numeric offset. Both are tagged CONFIGURING_TIMEZONE and run in the third pass.
        /// </summary>
        private void GetTimezoneInformationCommands(IDevice device, CancellationToken token,
                List<Tuple<GatewayDeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>> commandsList)
        {
            var gateway = (Device)device;
            // The same id is both sent as text and used below to look up the offsets.
            string timeZoneId = gateway.Properties.StartTimezoneId.Value;
            _logger.Debug($"ConfigureGatewayOperation.SetTimezoneInformation: Sending timezone " + timeZoneId);
            var commandsSETDATA = GenerateSetDataCommands(gateway, timeZoneId,
              ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_TIMEZONE);
            AddDataCommandsToCommandList(commandsList, commandsSETDATA, token);
            token.ThrowIfCancellationRequested();

            // BaseUtcOffset is the standard offset, so daylight saving time is not reflected in
            // the values sent.
            TimeZoneInfo tz = NorsaFen.Current.GetInstance<ITimeZoneService>("").GetTimeZoneInfoById(timeZoneId);
            // The cast truncates hours toward zero. Example: +05:30 is 19800 s, and 19800/3600 =
            // 5.5 gives 5; -03:30 gives -3.5, which becomes -3.
            short hourOffset = (short)(tz.BaseUtcOffset.TotalSeconds / 60 / 60);
            // Minutes are the remainder after whole hours and keep the offset's sign. Example:
            // +05:30 gives 330 % 60 = 30; -03:30 gives -210 % 60 = -30, so both parts of a
            // negative offset are negative.
            short minuteOffset = (short)((tz.BaseUtcOffset.TotalSeconds / 60) % 60);
            _logger.Debug($"ConfigureGatewayOperation.SetTimezoneInformation: Sending hourOffset {hourOffset}, minuteOffset {minuteOffset}");
            commandsList.Add(Tuple.Create(
                                (GatewayDeviceCommand)new CommandSENDTIMEZONE(_logger, hourOffset, minuteOffset),
                                ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_TIMEZONE)); 
        }

        /// <summary>
        /// This flag gates only the name commands in the third pass.
        /// </summary>
        private bool CheckIfBasicConfigurationChanged(Device gateway)
        {
            // Only Description is consulted; other modified properties do not make the name
            // commands run.
            return gateway.Properties.Description.IsModified;
        }

        /// <summary>
        /// Queues the description as data packets followed by SETGATEWAYNAME, all tagged
        /// CONFIGURING_NAME. The third pass can then skip them together when the description is
        /// unchanged.
        /// </summary>
        private void GetGatewayNameCommands(IDevice device, CancellationToken token,
                 List<Tuple<GatewayDeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>> commandsList)
        {
            var gateway = (Device)device;
            var commandsSETDATA = GenerateSetDataCommands(gateway, gateway.Properties.Description.Value,
              ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_NAME);
            AddDataCommandsToCommandList(commandsList, commandsSETDATA, token);
            token.ThrowIfCancellationRequested();

            commandsList.Add(Tuple.Create(
            (GatewayDeviceCommand)new CommandSETGATEWAYNAME(_logger),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_NAME));
        }

        /// <summary>
        /// Queuing variant of the sender above. It uses the same encryption and 10-byte packet
        /// split but returns the SETDATA commands with the given tag instead of sending them.
        /// Example: 25 encrypted bytes yield packets 1, 2 and 3 of 10, 10 and 5 bytes. An empty
        /// encrypted array yields an empty list, so only the following set command is queued.
        /// </summary>
        private List<Tuple<CommandSETDATA, ConfigurationProgressStatus.CONFIGURE_STATUS>> GenerateSetDataCommands(Device gateway, string data, ConfigurationProgressStatus.CONFIGURE_STATUS status)
        {
            var commandsSETDATA = new List<Tuple<CommandSETDATA, ConfigurationProgressStatus.CONFIGURE_STATUS>>();
            var encryptedBytes = UtilityMethods.EncryptData(Encoding.UTF8.GetBytes(data), gateway.PrivateKey);
            int currentPacket = 1;
            int ExpectedPacketSize = 10;
            int currentIndex = 0;
            int lengthOfData = encryptedBytes.Length;
            while (currentIndex < lengthOfData)
            {
                var packetSize = Math.Min(ExpectedPacketSize, lengthOfData - currentIndex);
                // Skip and Take copy each slice into its own array, so every command holds its own
                // packet bytes.
                commandsSETDATA.Add(Tuple.Create(new CommandSETDATA(_logger, encryptedBytes.Skip(currentIndex).Take(packetSize).ToArray(), currentPacket), status));
                ++currentPacket;
                currentIndex += packetSize;

            }
            return commandsSETDATA;
        }

        /// <summary>
        /// Queues the Wi-Fi sequence: SSID data and SETWIFISSID, password data and SETWIFIPASSWORD,
        /// then APPLYWIFINETWORKCONFIG. Four checks follow in this order: connection, IP address,
        /// network-test start and network-test result. All their tags fall inside the Wi-Fi pass
        /// filter, which runs them in this order.
        /// </summary>
        private void GetWifiConfigCommands(IDevice device, CancellationToken token,
                List<Tuple<GatewayDeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>> commandsList)
        {
            // The as-cast yields null for anything that is not a Device, and reading Properties on
            // the next line then throws a NullReferenceException.
            var gateway = device as Device;

            var ssid = gateway.Properties.SSID.Value ?? string.Empty;
            // A null password becomes an empty string and is still encrypted and queued; a blank
            // SSID is treated differently below.
            var password = gateway.Properties.WiFiPassword.Value ?? string.Empty;

            // A blank SSID queues nothing. wifiStatus then stays UNKNOWN and ConfigureMXGateway
            // fails with CONFIGURATION_FAILED.
            if (string.IsNullOrWhiteSpace(ssid))
            {
                return;
            }

            _logger.Debug("ConfigureGatewayOperation.ApplyWIFIConfig: SSID : " + ssid);
            var commandsSETDATA = GenerateSetDataCommands(gateway, ssid, ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_WIFI);
            AddDataCommandsToCommandList(commandsList, commandsSETDATA, token);

            commandsList.Add(Tuple.Create((GatewayDeviceCommand)new CommandSETWIFISSID(_logger),
                              ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_WIFI));
            token.ThrowIfCancellationRequested();

            // Only a mask is logged here, never the password itself.
            _logger.Debug("ConfigureGatewayOperation.ApplyWIFIConfig: WIFIPassword : ****");
            commandsSETDATA = GenerateSetDataCommands(gateway, password,
                ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_WIFI);
            AddDataCommandsToCommandList(commandsList, commandsSETDATA, token);
            token.ThrowIfCancellationRequested();

            commandsList.Add(
                  Tuple.Create(
                    (GatewayDeviceCommand)new CommandSETWIFIPASSWORD(_logger),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_WIFI));
            token.ThrowIfCancellationRequested();

            commandsList.Add(
                Tuple.Create(
                    (GatewayDeviceCommand)new CommandAPPLYWIFINETWORKCONFIG(_logger),
                    ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_WIFI));
            token.ThrowIfCancellationRequested();

            commandsList.Add(
                Tuple.Create((GatewayDeviceCommand)new CommandCHECKWIFICONNECTION(_logger),
                 ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_WIFI));
            token.ThrowIfCancellationRequested();

            commandsList.Add(
              Tuple.Create((GatewayDeviceCommand)new CommandCHECKWIFIIPADDRESS(_logger),
               ConfigurationProgressStatus.CONFIGURE_STATUS.WIFI_WAITING_FOR_IP_ADDRESS));
            token.ThrowIfCancellationRequested();

            // Tagged WAITING_FOR_NETWORK so the Wi-Fi pass runs it through the plain execute
            // branch. It starts the test whose result the next command polls.
            commandsList.Add(Tuple.Create((GatewayDeviceCommand)new CommandTESTNETWORKCOMMAND(_logger),
               ConfigurationProgressStatus.CONFIGURE_STATUS.WAITING_FOR_NETWORK));
            token.ThrowIfCancellationRequested();

            // This result check is tagged CONFIGURING_WIFI, so CheckWifiNetworkStatusCommand polls
            // it, and it is the last check to set wifiStatus.
            commandsList.Add(
                Tuple.Create((GatewayDeviceCommand)new CommandCHECKNETWORKTESTCOMMAND(_logger),
                 ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_WIFI));
        }


        /// <summary>
        /// Upcasts each queued SETDATA command to the base command type and keeps its tag.
        /// Appending in packet order keeps the packets directly before the set command added next.
        /// </summary>
        private static void AddDataCommandsToCommandList(List<Tuple<GatewayDeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>> commandsList,
                                                            List<Tuple<CommandSETDATA, ConfigurationProgressStatus.CONFIGURE_STATUS>> commandsSETDATA,
                                                            CancellationToken token)
        {
            foreach (var item in commandsSETDATA)
            {
                commandsList.Add(Tuple.Create((GatewayDeviceCommand)item.Item1, item.Item2));
                token.ThrowIfCancellationRequested();
            }
        }

        /// <summary>
        /// Queues the Ethernet sequence: SETDHCP always, then for static addressing the IP address,
        /// router, subnet mask and up to three DNS servers, then APPLYNETWORKCONFIG and the
        /// network-test result check. Example: static addressing with DNSMask1 and DNSMask3 filled
        /// gives 1 + 3 + 2 + 2 = 8 commands, while DHCP gives 3.
        /// </summary>
        private void GetEthernetConfigCommands(IDevice device, CancellationToken token,
                                                List<Tuple<GatewayDeviceCommand, ConfigurationProgressStatus.CONFIGURE_STATUS>> commandsList)
        {
            var gateway = device as Device;
            bool isDhcpEnabled = gateway.Properties.IsDHCPEnabled.Value;

            commandsList.Add(Tuple.Create((GatewayDeviceCommand)new CommandSETDHCPCOMMAND(_logger, isDhcpEnabled),
                              ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_ETHERNET));
            token.ThrowIfCancellationRequested();

            // The gateway version is passed to each static address command.
            var gatewayVersion = gateway.Properties.GatewayVersion.Value;

            if (!isDhcpEnabled)
            {
                _logger.Debug("IP Address => " + gateway.Properties.IPAddress.Value);

                commandsList.Add(Tuple.Create((GatewayDeviceCommand)new CommandSETIPADDRESS(_logger, gateway.Properties.IPAddress.Value, gatewayVersion),
                                    ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_ETHERNET));
                token.ThrowIfCancellationRequested();

                _logger.Debug("Router Address => " + gateway.Properties.RouterAddress.Value);

                commandsList.Add(Tuple.Create((GatewayDeviceCommand)new CommandSETROUTER(_logger, gateway.Properties.RouterAddress.Value, gatewayVersion),
                                    ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_ETHERNET));
                token.ThrowIfCancellationRequested();

                _logger.Debug("Subnet Mask => " + gateway.Properties.SubnetMask.Value);

                commandsList.Add(Tuple.Create((GatewayDeviceCommand)new CommandSETSUBNETMASK(_logger, gateway.Properties.SubnetMask.Value, gatewayVersion),
                                    ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_ETHERNET));
                token.ThrowIfCancellationRequested();

                // Keys DNSMask1 to DNSMask3 are read in order and empty ones are skipped, so the
                // servers that remain keep their relative order.
                for (int i = 1; i <= 3; i++)
                {
                    var dnsAddress = gateway[$"DNSMask{i}"].ToString();
                    if (!string.IsNullOrEmpty(dnsAddress))
                    {
                        _logger.Debug($"DNS{i} => {dnsAddress}");

                        commandsList.Add(Tuple.Create((GatewayDeviceCommand)new CommandADDDNSSERVER(_logger, dnsAddress, gatewayVersion),
                                            ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_ETHERNET));
                        token.ThrowIfCancellationRequested();
                    }
                }
            }
            commandsList.Add(Tuple.Create(
                            (GatewayDeviceCommand)new CommandAPPLYNETWORKCONFIG(_logger),
                            ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_ETHERNET));
            token.ThrowIfCancellationRequested();

            // Unlike the Wi-Fi sequence, no TESTNETWORKCOMMAND is queued before this check.
            commandsList.Add(Tuple.Create((GatewayDeviceCommand)new CommandCHECKNETWORKTESTCOMMAND(_logger),
                               ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_ETHERNET));
        }

        /// <summary>
        /// Polls a network test until the gateway reports SUCCESS or FAILURE. SUCCESS yields
        /// WIFI_CONNECTED, FAILURE yields WIFI_NOT_CONNECTED at once, and a transport error yields
        /// CONFIGURATION_FAILED at once. Any other result keeps polling every 5 s for up to 14
        /// executions before NETWORK_CONNECTION_TIME_OUT. publishNotification only controls whether
        /// the failure and timeout notifications are published; the return value is the same either
        /// way.
        /// </summary>
        public async Task<ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS> CheckWifiNetworkStatusCommand(
                                                                            IDevice device,
                                                                            CancellationToken token,
                                                                            CommandCHECKNETWORKTESTCOMMAND commandCHECKNETWORKTESTCOMMAND,
                                                                            bool publishNotification = true)
        {
            token.ThrowIfCancellationRequested();
            var gateway = device as Device;
            bool isConnectedToNetwork = false;
            int tries = 0;
            do
            {
                // The same command object is re-executed each time, and its ConnectionTestResult
                // is read after each run.
                var response = await gateway.ExecuteCommand(commandCHECKNETWORKTESTCOMMAND, token);
                if (response.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    switch (commandCHECKNETWORKTESTCOMMAND.ConnectionTestResult)
                    {
                        case ConnectionTestResult.SUCCESS: isConnectedToNetwork = true; break;
                        case ConnectionTestResult.FAILURE:
                            {
                                if (publishNotification)
                                {
                                    NotifyConfigurationStatus(
                                    commandName: "Could not connect to Wi-Fi",
                                    progressState: ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                                    returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_WIFI,
                                    progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                                    networkStatus: ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.WIFI_NOT_CONNECTED);
                                }
                                return ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.WIFI_NOT_CONNECTED;
                            }
                    }
                }
                else
                {
                    _logger.Debug($"ConfigureGatewayOperation.ApplyWIFIConfig.CommandCHECKNETWORKTESTCOMMAND : " +
                      $"Error while cheking the network test command, Status: {response.CommandStatus}, " +
                      $"Connection Test Result: {commandCHECKNETWORKTESTCOMMAND.ConnectionTestResult}, Response <{response.ResponseData}>");
                    return ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.CONFIGURATION_FAILED;
                }

                if (isConnectedToNetwork)
                    break;

                token.ThrowIfCancellationRequested();
                // The delay also follows the fourteenth unsuccessful attempt, so a timeout takes
                // about 14 × 5 s = 70 s plus command time.
                await Task.Delay(WAIT_FOR_NETWORK_CONNECTION_TIME);
                ++tries;
            } while (tries < allowedNetworConnectionRetries);
            // End of retry loop

            if (!isConnectedToNetwork)
            {
                if (publishNotification)
                {
                    NotifyConfigurationStatus(
                       commandName: "Could not connect to Wi-Fi",
                       progressState: ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                       returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_WIFI,
                       progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                       networkStatus: ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.NETWORK_CONNECTION_TIME_OUT);
                }
                return ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.NETWORK_CONNECTION_TIME_OUT;
            }
            return ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.WIFI_CONNECTED;
        }

        /// <summary>
        /// Polls the Wi-Fi connection state every 3 s for up to 6 executions, about 18 s. CONNECTED
        /// returns WIFI_CONNECTED, INVALID_PASSWORD returns WIFI_INVALID_CREDENTIALS at once, and a
        /// transport error returns CONFIGURATION_FAILED. Its notifications are always published,
        /// since it takes no publish flag.
        /// </summary>
        private async Task<ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS> CheckIfWifiConnected(IDevice device,
                                                                             CancellationToken token,
                                                                             CommandCHECKWIFICONNECTION commandCHECKWIFICONNECTION)
        {
            var gateway = device as Device;
            bool isWIFIConencted = false;
            int tries = 0;
            do
            {
                var response = await
                    gateway.ExecuteCommand(commandCHECKWIFICONNECTION, token);
                if (response.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    switch (commandCHECKWIFICONNECTION.WIFIConnectionState)
                    {
                        // These states, and any state not listed, leave the flag false, so the
                        // loop polls again.
                        case WifiConnectionState.CONNECTION_TIMEOUT:
                        case WifiConnectionState.UNKNOWN:
                        case WifiConnectionState.NETWORK_FOUND: break;
                        case WifiConnectionState.CONNECTED:
                            {
                                _logger.Debug("ConfigureGatewayOperation.ApplyWIFIConfig.CommandAPPLYWIFINETWORKCONFIG : Connected to Wi-Fi " + gateway.Properties.SSID.Value);
                                isWIFIConencted = true;
                                break;
                            }
                        case WifiConnectionState.INVALID_PASSWORD:
                            {
                                NotifyConfigurationStatus(
                                    commandName: "Wi-Fi Invalid Credentials",
                                    progressState: ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                                    returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_WIFI,
                                    progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                                    networkStatus: ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.WIFI_INVALID_CREDENTIALS);
                                return ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.WIFI_INVALID_CREDENTIALS;
                            }
                    }
                }
                else
                {
                    _logger.Debug($"ConfigureGatewayOperation.ApplyWIFIConfig.CommandCHECKWIFICONNECTION : " +
                      $"Error while checking the Wi-Fi connection status, Status: {response.CommandStatus},  Response <{response.ResponseData}>");
                    return ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.CONFIGURATION_FAILED;
                }
                if (isWIFIConencted)
                    break;

                token.ThrowIfCancellationRequested();
                await Task.Delay(WAIT_FOR_WIFI_ROUTER_CONNECTION_TIME);
                ++tries;
            } while (tries < allowedWifiConnectionTries);
            // Cancellation is checked again after the loop, so a cancel during the last delay
            // throws instead of reporting WIFI_NOT_CONNECTED.
            token.ThrowIfCancellationRequested();
            if (!isWIFIConencted)
            {
                NotifyConfigurationStatus(
                    commandName: "Could not connect to Wi-Fi",
                    progressState: ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                    returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_WIFI,
                    progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                    networkStatus: ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.WIFI_NOT_CONNECTED);
                return ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.WIFI_NOT_CONNECTED;
            }
            return ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.WIFI_CONNECTED;
        }

        /// <summary>
        /// Polls whether the gateway has an IP address every 2 s for up to 5 executions, about 10
        /// s. Success returns WIFI_CONNECTED, the same value as the connection check, so the caller
        /// cannot tell which stage produced it. Otherwise it returns WIFI_IP_ADDRESS_NOT_OBTAINED,
        /// or CONFIGURATION_FAILED on a transport error.
        /// </summary>
        private async Task<ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS> CheckIfIpAddressAssigned(IDevice device,
                                                                                CancellationToken token,
                                                                                CommandCHECKWIFIIPADDRESS commandCHECKWIFIIPADDRESS)
        {
            var gateway = device as Device;
            bool isIPAddressAssigned = false;
            int tries = 0;
            do
            {
                var response = await
                    gateway.ExecuteCommand(commandCHECKWIFIIPADDRESS, token);
                if (response.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    isIPAddressAssigned = commandCHECKWIFIIPADDRESS.IsIPAddressAssigned;
                }
                else
                {
                    _logger.Debug($"ConfigureGatewayOperation.ApplyWIFIConfig.CommandCHECKWIFIIPADDRESS : " +
                        $"Error while setting the data for name, Status: {response.CommandStatus}, Response <{response.ResponseData}>");
                    return ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.CONFIGURATION_FAILED;
                }

                if (isIPAddressAssigned)
                    break;
                token.ThrowIfCancellationRequested();
                await Task.Delay(WAIT_FOR_IP_ADDRESS_TIME);
                ++tries;
            } while (tries < allowedWifiIPAddressRetries);
            token.ThrowIfCancellationRequested();
            if (!isIPAddressAssigned)
            {
                NotifyConfigurationStatus(
                    commandName: "Could obtain IP address",
                    progressState: ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                    returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_WIFI,
                    progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                    networkStatus: ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.WIFI_IP_ADDRESS_NOT_OBTAINED);
                return ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.WIFI_IP_ADDRESS_NOT_OBTAINED;
            }
            return ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.WIFI_CONNECTED;
        }
        /// <summary>
        /// Ethernet twin of CheckWifiNetworkStatusCommand, with the same 14 × 5 s polling. Results
        /// map to ETHERNET_CONNECTED, ETHERNET_NOT_CONNECTED, NETWORK_CONNECTION_TIME_OUT or
        /// CONFIGURATION_FAILED. When publishNotification is true it also publishes an "Ethernet
        /// Connected" notification on success, which the Wi-Fi version does not.
        /// </summary>
        public async Task<ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS> CheckEthernetNetworkStatusCommand(
                                                                            Device gateway,
                                                                            CancellationToken token,
                                                                            CommandCHECKNETWORKTESTCOMMAND commandCHECKNETWORKTESTCOMMAND,
                                                                            bool publishNotification = true)
        {
            bool isConnectedToNetwork = false;
            int tries = 0;
            do
            {
                // No cancellation check precedes the first execution; the token is observed by
                // ExecuteCommand and by the check inside the loop.
                var response = await gateway.ExecuteCommand(commandCHECKNETWORKTESTCOMMAND, token);
                if (response.CommandStatus == STATUS_CODES.STATUS_OK)
                {
                    switch (commandCHECKNETWORKTESTCOMMAND.ConnectionTestResult)
                    {
                        case ConnectionTestResult.SUCCESS: isConnectedToNetwork = true;  break;
                        case ConnectionTestResult.FAILURE:
                            {
                                if (publishNotification)
                                {
                                    NotifyConfigurationStatus(
                                   commandName: "Ethernet not connected",
                                   progressState: ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                                   returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_ETHERNET,
                                   progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                                   networkStatus: ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.ETHERNET_NOT_CONNECTED);
                                }
                                return ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.ETHERNET_NOT_CONNECTED;
                            }
                    }
                }
                else
                {
                    _logger.Debug($"ConfigureGatewayOperation.ApplyEthernetConfig.CommandCHECKNETWORKTESTCOMMAND : " +
                      $"Error while cheking the network test command, Status: {response.CommandStatus}, " +
                      $"Connection Test Result: {commandCHECKNETWORKTESTCOMMAND.ConnectionTestResult}, Response <{response.ResponseData}>");

                    return ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.CONFIGURATION_FAILED;
                }

                if (isConnectedToNetwork)
                    break;

                token.ThrowIfCancellationRequested();
                await Task.Delay(WAIT_FOR_NETWORK_CONNECTION_TIME);
                ++tries;
            } while (tries < allowedNetworConnectionRetries);
            // No cancellation check follows this loop, so a cancel during the last delay reports
            // NETWORK_CONNECTION_TIME_OUT rather than throwing.
            if (!isConnectedToNetwork)
            {
                if (publishNotification)
                {
                    NotifyConfigurationStatus(
                       commandName: "Ethernet not connected",
                       progressState: ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                       returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_ETHERNET,
                       progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                       networkStatus: ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.NETWORK_CONNECTION_TIME_OUT);
                }
                return ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.NETWORK_CONNECTION_TIME_OUT;
            }
            else
            {
                if (publishNotification)
                {
                    NotifyConfigurationStatus(
                     commandName: "Ethernet Connected",
                     progressState: ConfigurationProgressStatus.PROGRESS_STATE.NONDETERMINISTIC,
                     returnedStatus: ConfigurationProgressStatus.CONFIGURE_STATUS.CONFIGURING_ETHERNET,
                     progressError: ConfigurationProgressStatus.PROGRESS_ERROR.NONE,
                     networkStatus: ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.ETHERNET_CONNECTED);
                }
                return ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.ETHERNET_CONNECTED;
            }
        }
        /// <summary>
        /// Overwrites every field of the shared status object except OnsetDevice, copies the
        /// current test flags and network type into it, publishes it and returns the same instance.
        /// Subscribers and callers therefore all hold one object, whose contents change with each
        /// later notification.
        /// </summary>
        private ConfigurationProgressStatus NotifyConfigurationStatus(
                                            string commandName,
                                            ConfigurationProgressStatus.PROGRESS_STATE progressState,
                                            ConfigurationProgressStatus.CONFIGURE_STATUS returnedStatus,
                                            ConfigurationProgressStatus.PROGRESS_ERROR progressError,
                                            string exceptionMessage = "",
                                            ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS networkStatus = ConfigurationProgressStatus.GATEWAY_NETWORK_CONFIGURATION_STATUS.UNKNOWN,
                                            float progressPercentage = 0
                                            )
        {
            // The commandName argument goes only to this log line; the published CommandName is
            // always set to an empty string on the next line.
            _logger.Debug("ConfigureGateway: Command " + commandName);
            _configurationProgressStatus.CommandName = "";
            _configurationProgressStatus.ProgressState = progressState;
            _configurationProgressStatus.ProgressError = progressError;
            _configurationProgressStatus.ConfigureState = returnedStatus;
            _configurationProgressStatus.ExceptionMessage = exceptionMessage;
            _configurationProgressStatus.GatewayNetworkStatus = networkStatus;
            _configurationProgressStatus.ProgressPercentage = progressPercentage;
            // These three values come from instance fields rather than arguments, so they reflect
            // whichever operation last set them.
            _configurationProgressStatus.IsNetworkConfiguration = _isNetworkConfiguration;
            _configurationProgressStatus.IsNetworkTest = _isNetworkTest;
            _configurationProgressStatus.NetworkConfigurationType = _networkConfigurationType;
            Common.Messenger.Current.Publish(_configurationProgressStatus);
            return _configurationProgressStatus;
        }
    }
}
