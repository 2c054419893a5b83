/*
 * Turns two sensor IDs into a status category and a message for binding: the ID reported as
 * connected and the ID selected in configuration. UpdateStatus first checks the connected ID
 * against three reserved codes and then compares it with the selected ID. A selected ID also
 * matches when it is among the connected sensor's external specs and that sensor allows custom
 * scaling.
 */
using System.Collections.Generic;
using System.Linq;
using NordeTor.UI.Enums;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Common;
using LorraVex.Sensors;

namespace NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration
{
    public class SensorStatus : ObservableObject
    {
        /// <summary>
        /// These reserved SID values stand for fixed states, not sensor types.
        /// </summary>
        const short SensorInspector = 253;
        const short SensorNone = 254;
        const short SensorMismatch = 255;

        #region StatusMessage

        string statusMessage;
        public string StatusMessage
        {
            get => statusMessage;
            set => SetProperty(ref statusMessage, value);
        }
        #endregion

        #region StatusType
        ConnectedStatusType connectionStatusType;
        public ConnectedStatusType StatusType
        {
            get => connectionStatusType;
            set => SetProperty(ref connectionStatusType, value);
        }
        #endregion
        public void UpdateStatus(short connectedSID, short selectedSID)
        {
            var inspector = NorsaFen.Current.GetSensorSpecBySID(connectedSID, false);
            List<ISensorSpec> externalSensorSpecs = null;
            // externalSensorSpecs stays null unless custom scaling is allowed. The later Any call
            // sits behind the same AllowsCustomScaling check, which short-circuits first.
            if (inspector.AllowsCustomScaling)
            {
                 externalSensorSpecs = NorsaFen.Current.GetExternalSensorSpecsBySID(connectedSID);
            }

            // The reserved connected codes are checked before any comparison, so the selected ID
            // has no effect for 253, 254 or 255.
            if (connectedSID == SensorInspector)
            {
                StatusType = ConnectedStatusType.Connected;
                StatusMessage = AppResources.LabelSensorConnected;

            }
            else if (connectedSID == SensorMismatch)
            {
                StatusType = ConnectedStatusType.SensorError;
                StatusMessage = AppResources.LabelSensorError;
            }
            else if (connectedSID == SensorNone)
            {
                StatusType = ConnectedStatusType.Disconnected;
                StatusMessage = AppResources.LabelSensorNotConnected;
            }
            else
            {
                // A selected ID of 0, or of a reserved code, leaves nothing to compare against.
                // The connected sensor is then shown as connected, with its name.
                if (selectedSID == SensorInspector ||
                    selectedSID == SensorMismatch || selectedSID == SensorNone || selectedSID == 0)
                {
                    StatusType = ConnectedStatusType.Connected;
                    StatusMessage = AppResources.LabelSensorConnected + " : " + inspector.SensorName;
                }
                else if (connectedSID == selectedSID)
                {
                    StatusType = connectedSID == selectedSID
                    ? ConnectedStatusType.Connected
                    : ConnectedStatusType.SensorMismatch;

                    StatusMessage = connectedSID == selectedSID
                                        ? AppResources.LabelSensorConnected
                                        : AppResources.LabelSensorMismatch;
                }
                else if(inspector.AllowsCustomScaling && externalSensorSpecs.Any(s=>s.SID == selectedSID))
                {
                    // Example: connected SID 12 allows custom scaling and has an external spec
                    // with SID 40; a selected SID of 40 ends up here as Connected.
                    StatusType = ConnectedStatusType.Connected;
                    StatusMessage = AppResources.LabelSensorConnected + " : " + inspector.SensorName;

                }
                else
                {
                    // Any other pairing is a mismatch, but the message still uses the connected
                    // label with the connected sensor's name.
                    StatusType = ConnectedStatusType.SensorMismatch;
                    StatusMessage = AppResources.LabelSensorConnected + " : " + inspector.SensorName;
                }
            }

        }
    }
}
