/*
 * Authenticates with a logger, or sets its passkey, by sending a PASSKEY command, after first
 * agreeing on an encryption key when the model needs one. For those models, a key derived from a
 * KeyProvider seed is sent with EXCHANGEKEY. The key the device returns is combined with the same
 * seed into a private key, which is stored on the Device object and used to encrypt the passkey.
 * For other models, the passkey is sent as plain UTF-8 bytes. The status of the PASSKEY reply
 * decides the result, and on success the password-locked property is set according to whether the
 * passkey was empty.
 */
using LightInject;
using LorraVex.Common;
using LorraVex.Common.APIExceptions;
using LorraVex.Commands;
using LorraVex.Commands.USBCommands;
using LorraVex.Utilities;
using LorraVex.Logs;
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace LorraVex.Devices.Connection
{
    public class AuthenticateDeviceOperation : Operation
    {
        private readonly ILogger _logger;

        public AuthenticateDeviceOperation(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Returns FAILED_TO_EXCHANGE_KEYS when EXCHANGEKEY gives a status other than OK. Otherwise
        /// it returns AUTHENTICATION_FAILED or DEVICE_NOT_RESPONDING from the PASSKEY status, or
        /// AUTHENTICATED when that status is OK. isAuthentication chooses between authenticating
        /// and setting, and useNewAuthMethod chooses the hex-decoding encryption path; both are
        /// also passed on to CommandPASSKEY.
        /// </summary>
        public async Task<LOGGER_AUTHENTICATION_STATUS> AuthenticateLogger(Device onsetDevice, String passKey, CancellationToken token, bool isAuthentication = true, bool useNewAuthMethod = false)
        {
            _logger.Debug("AuthenticateLogger: Authenticating with logger " + onsetDevice.Properties.SerialNumber.Value +
                ", action is " + (isAuthentication ? "Authenticate" : "Set"));
            string thepasskey = passKey;
            CommandResponse response = null;
            byte[] encryptedKey;

            if (UtilityMethods.LoggerRequiresEncryption(onsetDevice.Properties.ModelNumber.Value))
            {
                KeyProvider keyProviderForAuthentication = new KeyProvider(_logger);
                // aux is built from this provider's seed, and the same provider is asked for its
                // seed again below when the private key is made from the device's reply.
                uint aux = keyProviderForAuthentication.GenerateKeyToSendWithRandomSeed(keyProviderForAuthentication.GetEncryptionSeedValue());

                _logger.Debug("AuthenticateLogger: Sending the EXCHANGEKEY command, key value is 0x" + aux.ToString("X") + ", using seed value 0x" +
                    keyProviderForAuthentication.GetEncryptionSeedValue().ToString("X"));
                CommandEXCHANGEKEY commandExchangeKeys = new CommandEXCHANGEKEY(_logger, aux);
                try
                {
                    token.ThrowIfCancellationRequested();
                    // The device's reply key is kept inside commandExchangeKeys and read back
                    // through GetEncryptionKey, so that object must stay in use until the private
                    // key is built.
                    response = await onsetDevice.ExecuteCommand(commandExchangeKeys, token);
                    _logger.Information("AuthenticateLogger: EXCHANGEKEY command status = " + response.CommandStatus.ToString());
                    if (response.CommandStatus == STATUS_CODES.STATUS_OK)
                    {
                        // Now we need to take the 16-bit key that we received from the response and combine it with seed/nonce value to generate the new key 
                        uint privateKey = keyProviderForAuthentication.GeneratePrivateKeyWithKeyReceived (commandExchangeKeys.GetEncryptionKey(), keyProviderForAuthentication.GetEncryptionSeedValue());
                        onsetDevice.PrivateKey = privateKey;
                        _logger.Debug ("AuthenticateLogger: Key value retrieved from logger is 0x" + commandExchangeKeys.GetEncryptionKey().ToString("X") + ", " +
                            "private key to be used to encrypt passkey has been generated");

                        //now encrypt the passkey
                        if (useNewAuthMethod == true)
                        {
                            // With the new method the passkey is a hex string, so it is decoded to
                            // raw bytes before encryption; the old method encrypts the string
                            // directly.
                            byte[] passkeyBytes = UtilityMethods.HexStringToByteArray(thepasskey);
                            encryptedKey = keyProviderForAuthentication.EncryptNghlPasskey(passkeyBytes, privateKey);
                        }
                        else
                        {
                            encryptedKey = keyProviderForAuthentication.EncryptPasskey(thepasskey, privateKey);
                        }
                        
                        _logger.Debug("AuthenticateLogger: Supplied passkey has been encrypted");
                    }
                    else
                    {
                        _logger.Error("AuthenticateLogger: EXCHANGEKEY command failed, status = " + response.CommandStatus.ToString());
                        return LOGGER_AUTHENTICATION_STATUS.FAILED_TO_EXCHANGE_KEYS;
                    }
                }
                catch (OperationCanceledException ex)
                {
                    // Cancellation is rethrown here so that the general Exception handler below
                    // does not turn it into a CONNECT_EXCEPTION.
                    throw ex;
                }
                catch (COMMAND_EXCEPTION ex)
                {
                    _logger.Error("AuthenticateLogger: Logger was no longer connected when EXCHANGEKEY command was to be invoked, ex = " + ex.Message);
                    // Command failures and any other exception both surface as the same
                    // CONNECT_EXCEPTION with code 1, so callers cannot tell them apart.
                    throw new CONNECT_EXCEPTION((short)1, "Logger was no longer connected when EXCHANGEKEY command was invoked");
                }
                catch (Exception ex)
                {
                    _logger.Error("AuthenticateLogger: Some general exception caught when EXCHANGEKEY command was to be invoked, ex = " + ex.Message);
                    throw new CONNECT_EXCEPTION((short)1, "Logger was no longer connected when EXCHANGEKEY command was invoked");
                }
                finally 
                {
                    keyProviderForAuthentication = null;
                    commandExchangeKeys = null;
                }
            }
            else
            {
                // An empty passkey gives an empty byte array; a null passkey makes GetBytes throw
                // ArgumentNullException.
                encryptedKey = System.Text.Encoding.UTF8.GetBytes(thepasskey);
            }

            // Now execute the command to set/authenticate the passkey with the byte array that is already encrypted
            token.ThrowIfCancellationRequested();
            CommandPASSKEY passkeyCommand = new CommandPASSKEY(_logger, encryptedKey, isAuthentication, useNewAuthMethod);
            // Unlike EXCHANGEKEY, exceptions from this call are not caught and reach the caller as
            // they are.
            response = await onsetDevice.ExecuteCommand(passkeyCommand, token);

            _logger.Debug("AuthenticateLogger: After sending PASSKEY command with authentication/setting = " + isAuthentication.ToString());
            _logger.Debug("Response = " + response?.CommandStatus);

            token.ThrowIfCancellationRequested();
            // A null response gives a null status through ?., which does not equal
            // AUTHENTICATION_FAILED but does differ from STATUS_OK, so it ends as
            // DEVICE_NOT_RESPONDING.
            if (response?.CommandStatus == STATUS_CODES.STATUS_AUTHENTICATION_FAILED)
            {
                return LOGGER_AUTHENTICATION_STATUS.AUTHENTICATION_FAILED;
            }
            else if (response?.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                return LOGGER_AUTHENTICATION_STATUS.DEVICE_NOT_RESPONDING;
            }

            // Update the property to reflect that a password is now required to connect
            if (!String.IsNullOrEmpty(passKey))
            {
                (onsetDevice.Properties.IsPasswordLocked as Devices.Properties.DeviceProperty).UpdateValueInternally(true, true);
            }
            else
            {
                (onsetDevice.Properties.IsPasswordLocked as Devices.Properties.DeviceProperty).UpdateValueInternally(false, true);
            }

            return LOGGER_AUTHENTICATION_STATUS.AUTHENTICATED;
        }
    }
}
