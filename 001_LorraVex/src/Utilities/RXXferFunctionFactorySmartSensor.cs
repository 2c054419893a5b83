/*
 * Finds the stored transfer function for one channel of a smart sensor. The channel number comes
 * from the digits after the last hyphen in the sensor's serial number. Each OBUS-type entry is
 * parsed in list order until its sub-sensor number matches; that entry is returned and its parsed
 * data is passed back through the ref parameter.
 */
using LorraVex.Models.RxOffloader;
using LorraVex.Sensors.Xfer.RXXfer.Data;

namespace LorraVex.Utilities;

public class RXXferFunctionFactorySmartSensor
{
    /// <summary>
    /// Returns null and leaves xferData unchanged when no OBUS entry matches; the first match in
    /// list order wins.
    /// </summary>
    public static RxTransferFunctionModel GetDatabaseTransferFunction(RxSensorInfoModel sensorInfo,
        string productCode, List<RxTransferFunctionModel> transferFunctionList,
        ref XferDataSmartSensor xferData)
    {
        RxTransferFunctionModel retVal = null;
        int sensorChannelNumber = GetSensorChannelNumber(sensorInfo);

        foreach (RxTransferFunctionModel item in transferFunctionList)
        {
            if (item.TransferTypeId == TransferFunctionType.OBUS)
            {
                XferDataSmartSensor tempXferData = XferDataSmartSensor.Parse(item.TransferFunctionValues, 0);
                if (tempXferData.getSubSensorNumber() == sensorChannelNumber)
                {
                    xferData = tempXferData;
                    retVal = item;
                    break;
                }
            }
        }

        return retVal;
    }

    /// <summary>
    /// Example: serial "ABC-3" gives 3. A serial with no hyphen, or with its only hyphen at index
    /// 0, gives 0. Non-numeric text after the hyphen makes int.Parse throw.
    /// </summary>
    public static int GetSensorChannelNumber(RxSensorInfoModel sensorInfo)
    {
        int index = sensorInfo.SerialNumber.LastIndexOf('-');
        int sensorChannelNumber = 0;
        if (index > 0)
        {
            index++;
            string channelValue = sensorInfo.SerialNumber.Substring(index);
            sensorChannelNumber = int.Parse(channelValue);
        }

        return sensorChannelNumber;
    }
}
