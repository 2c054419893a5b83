/*
 * Turns a smart sensor header, given as a hex string, into an XferDataSmartSensor. Parse converts
 * the string to bytes, checks that it opens with tag 39 and skips that tag's header. One reader
 * per field then searches the following tag stream from the same offset, using getTagIndex to find
 * the tag, getTagSize to size it and getTagData to copy it. A tag is one byte, or two bytes when
 * the first has the high bit set. It is followed by one length byte, or two when the first length
 * byte has the high bit set. The Builder carries the results to the private constructor.
 */
using System;
using System.Linq;
using System.Text;

namespace LorraVex.Sensors.Xfer.RXXfer.Data;

/// <summary>
/// Holds all smart sensor header fields and provides functions to parse it
/// </summary>
public class XferDataSmartSensor : XferData
{
    /// <summary>
    /// Tags below 128 take one byte in the stream. Larger ones take two bytes read big-endian with
    /// the high bit set, e.g. TAG_SUBSENSOR_NUMBER 33076 = 0x8134.
    /// </summary>
    public const int TAG_SERIAL_NUMBER = 1;
    public const int TAG_LAUNCH_COUNT = 10;
    public const int TAG_MEMORY_SIZE_K = 6;
    public const int TAG_DATA_START = 12;
    public const int TAG_USER_AREA_START = 11;
    public const int TAG_CREATION_DATE = 35;
    public const int TAG_PRODUCT_NAME = 51;
    public const int TAG_PRODUCT_PART = 50;
    public const int TAG_LOG_BATTERY = 33077;
    public const int TAG_LP_LOCATION = 33030;
    public const int TAG_LP_USER_NOTES = 52;
    public const int TAG_LP_LAUNCHING_USER = 66;
    public const int TAG_LAUNCH_PARAMS_DATA = 30;
    public const int TAG_SENSOR = 39;
    public const int TAG_CONFIGURATION = 80;
    public const int TAG_DA_DATA = 33146;
    public const int TAG_FILTERED_SERIES = 33147;
    public const int TAG_SUBSENSOR_NUMBER = 33076;
    public const int TAG_OBUS_BEHAVIOR = 40;
    public const int TAG_SENSOR_REVISION = 41;
    public const int TAG_SENSOR_CREATION_DATE = 41;
    public const int TAG_MODIFICATION_DATE = 36;
    public const int TAG_SAMPLE_BITS = 32;
    public const int TAG_PRECONVERTER = 38;
    public const int TAG_LXLITE_STREAM = 28;
    public const int TAG_DESIGN_LIMITS = 37;
    public const int TAG_PART_NUMBER = 50;
    public const int TAG_SENSOR_PRODUCT_NAME = 51;

    /// <summary>
    /// Set once from the Builder at construction; after that only dataPrecision and valuePattern
    /// have setters.
    /// </summary>
    private int param0Map = 0;
    private int param1Map = 0;
    private byte preConverter;
    private byte postConvert;
    private bool nativeUnits;
    private int curRawHigh;
    private int curRawLow;
    private int voltRawHigh;
    private int voltRawLow;
    private byte paramBytes;
    private double roundingValue;
    private string measType;
    private string unitsSI;
    private string serialNumber;
    private string partNumber;
    private string productName;
    private int subSensorNumber;
    private double designLimitLow;
    private double designLimitHigh;
    private int warmup;
    private float userConfigLow;
    private float userConfigHigh;
    private string nativeUnitsString;
    private string currentWarmUpString;
    private int unitIndex;
    private double[] dataPrecision;
    private string[] valuePattern;

    /// <summary>
    /// Reachable only through Builder.Build. It copies every Builder field; the array fields keep
    /// the Builder's references rather than copies.
    /// </summary>
    private XferDataSmartSensor(Builder builder)
    {
        sampleBits = builder.sampleBits;
        param0Map = builder.param0Map;
        param1Map = builder.param1Map;
        preConverter = builder.preConverter;
        postConvert = builder.postConvert;
        nativeUnits = builder.nativeUnits;
        curRawHigh = builder.curRawHigh;
        curRawLow = builder.curRawLow;
        voltRawHigh = builder.voltRawHigh;
        voltRawLow = builder.voltRawLow;
        paramBytes = builder.paramBytes;
        roundingValue = builder.roundingValue;
        measType = builder.measType;
        unitsSI = builder.unitsSI;
        serialNumber = builder.serialNumber;
        partNumber = builder.partNumber;
        productName = builder.productName;
        subSensorNumber = builder.subSensorNumber;
        designLimitLow = builder.designLimitLow;
        designLimitHigh = builder.designLimitHigh;
        warmup = builder.warmup;
        userConfigLow = builder.userConfigLow;
        userConfigHigh = builder.userConfigHigh;
        nativeLow = builder.nativeLow;
        nativeHigh = builder.nativeHigh;
        nativeUnitsString = builder.nativeUnitsString;
        currentWarmUpString = builder.currentWarmUpString;
        unitIndex = builder.unitIndex;
        dataPrecision = builder.dataPrecision;
        valuePattern = builder.valuePattern;
    }

    /// <summary>
    /// startIndex counts bytes of the decoded header, not characters of the hex string. Each pair
    /// of hex characters forms one byte, e.g. "27" gives 0x27 = 39. A non-hex pair throws
    /// FormatException, and an odd-length string throws when the last pair is cut short.
    /// </summary>
    public static XferDataSmartSensor Parse(string sensorHeader, int startIndex)
    {
        byte[] byData = Enumerable.Range(0, sensorHeader.Length)
            .Where(x => x % 2 == 0)
            .Select(x => Convert.ToByte(sensorHeader.Substring(x, 2), 16))
            .ToArray();
        int iIndex = startIndex;
        int param0MapFields = 0;
        int iStart = startIndex;
        int size = byData.Length - 1;

        // Both the tag byte and its first length byte must exist, so a one-byte header fails here.
        if (startIndex < 0 || startIndex + 1 >= byData.Length)
        {
            throw new Exception("Error, sensor header too short");
        }

        if (byData[startIndex] != TAG_SENSOR)
        {
            throw new Exception("Error, first byte not 0x27");
        }

        // only 2 bytes if length < 128, 3 bytes if length >= 128
        if ((byData[iIndex + 1] & 0x80) > 0)
        {
            // For example, 27 05 … puts iIndex at startIndex + 2 and 27 81 20 … at startIndex + 3,
            // which is the first nested tag. The sensor tag's own length is not used after this,
            // so each search may run on to the end of byData.
            iIndex += 3;
        }
        else
        {
            iIndex += 2;
        }

        // Each reader searches from the same iIndex on its own, so the nested tags may appear in
        // any order. An absent tag gives null for a string and 0 for a number.
        String iSerialNumber = getSerialNumberTag(byData, iIndex);
        param0MapFields++;
        String iPartNumber = getPartNumberTag(byData, iIndex);
        param0MapFields++;
        String iProductName = getProductNameTag(byData, iIndex);
        param0MapFields++;
        int subSensorNumber = getSubSensorNumberTag(byData, iIndex);
        param0MapFields++;
        Byte sampleBits = getNumSampleBitsTag(byData, iIndex);
        param0MapFields++;
        Byte preConverter = getPreConverterIDTag(byData, iIndex);
        param0MapFields++;

        String measType = null;
        String unitsSI = null;
        Byte postConvert = 0;
        Byte paramBytes = 0;
        int param0Map = 0;
        int param1Map = 0;

        // Null when tag 28 is missing or too short for its fixed fields. The measurement type and
        // units then stay null and the other four values stay 0.
        Object[] lxLiteTags = getLXLiteTags(byData, iIndex);
        if (lxLiteTags != null) {
            measType = (String) lxLiteTags[0];
            unitsSI = (String) lxLiteTags[1];
            param0MapFields += 2;
            postConvert = (Byte) lxLiteTags[2];
            param0MapFields++;
            paramBytes = (Byte) lxLiteTags[3];
            param0MapFields++;
            param0Map = (int) lxLiteTags[4];
            param0MapFields++;
            param1Map = (int) lxLiteTags[5];
            param0MapFields++;
        }

        // Unlike the other tags, the design limits are required: a missing tag, or one under 8
        // bytes, stops the parse with an exception.
        double[] limits = getDesignLimitsTags(byData, iIndex);
        if (limits == null)
        {
            throw new Exception("Error, design limits not found");
        }
        Double designLimitLow = limits[0];
        Double designLimitHigh = limits[1];

        // PrecisionUtilities works from sampleBits and both design limits. When it yields no
        // formatter, the rounding value falls back to 0.01.
        DataFormatter formatter = PrecisionUtilities.createValuePattAndRoundingVal(PrecisionUtilities.calculateBasePrecision(sampleBits, designLimitLow, designLimitHigh), 0);
        Double roundingValue;
        if (formatter != null)
        {
            roundingValue = formatter.getRoundingValues()[0];
        }
        else
        {
            roundingValue = 0.01;
        }

        // Fields not named here keep the Builder's zero or null defaults: warmup, the user config
        // limits, the native units and warm-up strings, unitIndex, dataPrecision and valuePattern.
        // NativeUnits(false) overrides the Builder's default of true, and all four raw current and
        // voltage bounds are zero.
        return new Builder().SampleBits(sampleBits)
            .Param0Map(param0Map)
            .Param1Map(param1Map)
            .PreConverter(preConverter)
            .PostConvert(postConvert)
            .ParamBytes(paramBytes)
            .RoundingValue(roundingValue)
            .SerialNumber(iSerialNumber)
            .PartNumber(iPartNumber)
            .ProductName(iProductName)
            .SubSensorNumber(subSensorNumber)
            .MeasType(measType)
            .UnitsSI(unitsSI)
            .PostConvert(postConvert)
            .ParamBytes(paramBytes)

            .DesignLimitLow(designLimitLow)
            .DesignLimitHigh(designLimitHigh)
            .NativeLow(designLimitLow) // default to Design Limits unless modified by smart sensor
            .NativeHigh(designLimitHigh) // default to Design Limits unless modified by smart sensor
            .NativeUnits(false)

            .CurRawHigh(0)
            .CurRawLow(0)
            .VoltRawHigh(0)
            .VoltRawLow(0)
            .Build();
    }

    /// <summary>
    /// Reads the design limits from given data
    /// </summary>
    /// <param name="byData"> The data that contains the smart sensor header.</param>
    /// <param name="iIndex"> The index of the header portion. </param>
    /// <returns>An array of design limit fields: [0] = low limit, [1] = high limit</returns>
    private static double[] getDesignLimitsTags(byte[] byData, int iIndex)
    {
        // Tag 37 holds two 4-byte big-endian floats, low then high. Each loop fills newData from
        // index 3 down, so the bytes are reversed for BitConverter.ToSingle on a little-endian
        // host; e.g. 42 C8 00 00 gives 100.0.
        int tagIndex = getTagIndex(TAG_DESIGN_LIMITS, byData, iIndex);
        if (tagIndex > -1)
        {
            byte[] byTempData = new byte[getTagSize(tagIndex, byData)];
            getTagData(tagIndex, byData, byTempData);
            // A tag that declares fewer than 8 data bytes cannot hold both floats, and Parse turns
            // this null into an exception.
            if (byTempData.Length < 8)
            {
                return null;
            }
            byte[] newData = new byte[4];
            int counter = 0;

            // low limit, 4 bytes
            for (int i = 3; i >= 0; i--)
            {
                newData[i] = byTempData[counter++];
            }
            double low = BitConverter.ToSingle(newData, 0);

            // high limit, 4 bytes
            for (int i = 3; i >= 0; i--)
            {
                newData[i] = byTempData[counter++];
            }
            double high = BitConverter.ToSingle(newData, 0);

            return new double[] { low, high };
        }
        return null;
    }

    /// <summary>
    /// Reads the LX lite stream fields from given data
    /// </summary>
    /// <param name="byData"> The data that contains the smart sensor header. </param>
    /// <param name="iIndex"> The index of the header portion. </param>
    /// <returns>An array of Plux tag data fields: [0] = meas type, [1] = units
    /// String si, [2] = post convert, [3] = param bytes, [4] = paramn map 0,
    /// [5] = paramn map 1</returns>
    private static object[] getLXLiteTags(byte[] byData, int iIndex)
    {

        String measType = null;
        String unitsSI = null;
        byte postConvert;
        byte paramBytes;
        int lParam0Map = 0;
        int lParam1Map = 0;

        // Tag data layout: the measurement type and SI units as NUL-terminated UTF-8 strings, then
        // one postConvert byte, one paramBytes byte and two 4-byte big-endian ints.
        int iLXLiteIndex = getTagIndex(TAG_LXLITE_STREAM, byData, iIndex);
        if (iLXLiteIndex > -1)
        {

            int iTagSize = getTagSize(iLXLiteIndex, byData);
            byte[] byTempData = new byte[iTagSize];
            getTagData(iLXLiteIndex, byData, byTempData);

            bool bFirst = true;
            int i, start;
            // Scans for NUL bytes. The first ends measType, and the second ends unitsSI and moves
            // i past it before leaving the loop. With fewer than two NULs, i reaches iTagSize and
            // the length check below returns null. For example, "Temp\0C\0" leaves i at 7, so the
            // tag needs at least 17 bytes.
            for (i = start = 0; i < iTagSize; i++)
            {
                if (byTempData[i] == 0)
                {
                    // if is first string (measType)
                    if (bFirst)
                    {
                        try
                        {
                            measType = System.Text.Encoding.UTF8.GetString(byTempData, 0, i); ;
                        }
                        catch (Exception)
                        {
                            // invalid, try ignoring utf-8 part and normal process again
                            measType = System.Text.Encoding.UTF8.GetString(byTempData, start, i - start);
                        }
                        measType = measType.Trim();
                        bFirst = false;
                        start = i + 1;
                    }
                    else
                    {
                        try
                        {
                            unitsSI = System.Text.Encoding.UTF8.GetString(byTempData, start, i - start);
                        }
                        catch (Exception)
                        {
                            // invalid, try ignoring utf-8 part and normal process again
                            unitsSI = System.Text.Encoding.UTF8.GetString(byTempData, start, i - start);
                        }
                        unitsSI = unitsSI.Trim();
                        i++;
                        break;
                    }
                }
            }
            // post convert, param bytes and both param maps take 10 bytes
            if (i + 10 > iTagSize)
            {
                return null;
            }

            // get post convert
            postConvert = byTempData[i++];

            // get param bytes
            paramBytes = byTempData[i++];

            // get param0 map, 4 bytes
            byte[] newData = new byte[4];
            // Uses the same reversed copy as the design limits: stored bytes 00 00 01 02 become
            // 258. The size check above guarantees that all 10 fixed bytes exist.
            for (int y = 3; y >= 0; y--)
            {
                newData[y] = byTempData[i++];
            }
            lParam0Map = BitConverter.ToInt32(newData, 0);

            // get param1 map, 4 bytes
            for (int y = 3; y >= 0; y--)
            {
                newData[y] = byTempData[i++];
            }
            lParam1Map = BitConverter.ToInt32(newData, 0);

            // Parse unboxes these with exact casts to String, Byte and int, so the element types
            // must stay as they are or the casts throw InvalidCastException.
            return new object[] { measType, unitsSI, postConvert, paramBytes, lParam0Map, lParam1Map };
        }
        return null;
    }

    /// <summary>
    /// Returns the first data byte of tag 32, or 0 when the tag is missing or has no data.
    /// </summary>
    private static Byte getNumSampleBitsTag(byte[] byData, int iIndex)
    {
        byte data = 0;
        int tagIndex = getTagIndex(TAG_SAMPLE_BITS, byData, iIndex);
        if (tagIndex > -1)
        {
            byte[] byTempData = new byte[getTagSize(tagIndex, byData)];
            getTagData(tagIndex, byData, byTempData);

            if (byTempData.Length > 0)
            {
                data = byTempData[0];
            }
        }
        return data;
    }

    /// <summary>
    /// Decodes all the tag data as UTF-8 with no trimming, so NUL or space bytes in the data stay
    /// in the string. Returns null when tag 50 is absent.
    /// </summary>
    private static String getPartNumberTag(byte[] byData, int iIndex)
    {
        String value = null;
        int tagIndex = getTagIndex(TAG_PART_NUMBER, byData, iIndex);
        if (tagIndex > -1)
        {
            byte[] byTempData = new byte[getTagSize(tagIndex, byData)];
            getTagData(tagIndex, byData, byTempData);

            value = System.Text.Encoding.UTF8.GetString(byTempData);
        }
        return value;
    }

    /// <summary>
    /// Same as getNumSampleBitsTag, for tag 38.
    /// </summary>
    private static Byte getPreConverterIDTag(byte[] byData, int iIndex)
    {
        byte data = 0;
        int tagIndex = getTagIndex(TAG_PRECONVERTER, byData, iIndex);
        if (tagIndex > -1)
        {
            byte[] byTempData = new byte[getTagSize(tagIndex, byData)];
            getTagData(tagIndex, byData, byTempData);

            if (byTempData.Length > 0)
            {
                data = byTempData[0];
            }
        }
        return data;
    }

    /// <summary>
    /// Same decoding as getPartNumberTag, for tag 51.
    /// </summary>
    private static String getProductNameTag(byte[] byData, int iIndex)
    {
        String value = null;
        int tagIndex = getTagIndex(TAG_SENSOR_PRODUCT_NAME, byData, iIndex);
        if (tagIndex > -1)
        {
            byte[] byTempData = new byte[getTagSize(tagIndex, byData)];
            getTagData(tagIndex, byData, byTempData);

            value = System.Text.Encoding.UTF8.GetString(byTempData);
        }
        return value;
    }

    /// <summary>
    /// Decodes as ASCII rather than UTF-8, so bytes above 127 come out as '?'. Returns null when
    /// tag 1 is absent.
    /// </summary>
    private static String getSerialNumberTag(byte[] byData, int iIndex)
    {
        String value = null;
        int tagIndex = getTagIndex(TAG_SERIAL_NUMBER, byData, iIndex);
        if (tagIndex > -1)
        {
            byte[] byTempData = new byte[getTagSize(tagIndex, byData)];
            getTagData(tagIndex, byData, byTempData);

            value = System.Text.Encoding.ASCII.GetString(byTempData);
        }
        return value;
    }

    /// <summary>
    /// The one-byte buffer makes getTagData copy only the first data byte, so the result is 0 to
    /// 255. It is 0 when the tag is missing or empty.
    /// </summary>
    private static int getSubSensorNumberTag(byte[] byData, int iIndex)
    {
        int data = 0;
        int tagIndex = getTagIndex(TAG_SUBSENSOR_NUMBER, byData, iIndex);
        if (tagIndex > -1)
        {
            byte[] byTempData = new byte[1];
            getTagData(tagIndex, byData, byTempData);
            data = byTempData[0];
        }
        return data;
    }

    /**
     * Returns the index of the tag denoted by the tag number.
     *
     * @param iTag   the tag number
     * @param byData the tag-memory to search for the tag index
     * @param iStart the index to start searching from
     * @return the index of the tag, -1 if the tag is not found
     */

    public static int getTagIndex(int iTag, byte[] byData, int iStart)
    {
        if (byData == null)
        {
            return -1;
        }

        int length = byData.Length;

        // Steps from iStart over whole tags until it finds iTag. For example, at 01 05 it jumps 1
        // + 1 + 5 = 7 bytes, and at 1C 81 20 it jumps 1 + 2 + 288 = 291. It returns -1 on the
        // array's last byte, on a 0x00 or 0xFF byte in tag position, on an incomplete header, or
        // when it runs past the end.
        int iIndex = iStart;
        short iSize;
        byte iByte;

        while (iIndex < length)
        {
            iByte = byData[iIndex];

            // A tag needs at least a tag byte and a length byte, so the final byte cannot start
            // one.
            if (iIndex == byData.Length - 1)
            {
                return -1;
            }
            // simple, 1-byte sizes
            else if (iByte == iTag)
            {
                // A single byte can match iTag only when iTag is below 256, so two-byte tags are
                // found in the compound branch. A match whose length bytes are cut off counts as
                // not found.
                return isTagHeaderComplete(byData, iIndex) ? iIndex : -1;
            }
            // end of data.
            else if (iByte == 0xff || iByte == 0)
            {
                return -1;
            }
            else
            {
                // Checked before any length byte is read, so the reads below stay inside the
                // array.
                if (!isTagHeaderComplete(byData, iIndex))
                    return -1;

                // compound tag
                if ((iByte & 0x80) > 0)
                {
                    byte[] iTemp = new byte[2];

                    System.Array.Copy(byData, iIndex, iTemp, 0, 2);
                    // Address multiple-byte sample bits tag
                    if (BitConverter.IsLittleEndian)
                        System.Array.Reverse(iTemp, 0, 2);

                    // The two tag bytes are read big-endian: 81 34 gives 0x8134 = 33076, which is
                    // TAG_SUBSENSOR_NUMBER.
                    if (BitConverter.ToUInt16(iTemp, 0) == iTag)
                        return iIndex;

                    iSize = byData[iIndex + 2];

                    if ((iSize & 0x80) > 0)
                    {
                        // For a long length, the low 7 bits of the first byte are the high byte
                        // and the next byte is the low byte; the ++ counts the extra length byte.
                        // Because iSize is a short, a length near 0x7FFF wraps negative, and the
                        // iSize <= 0 check below then returns -1.
                        iSize = (short)((iSize & 0x7f) << 8);
                        iSize += (short)(byData[iIndex + 3] & 0xff);
                        iSize++;
                    }

                    // add three-byte tag and two-byte length
                    iSize += 3;
                }
                else
                {
                    iSize = byData[iIndex + 1];

                    if ((iSize & 0x80) > 0)
                    {
                        // Same long-length decoding as for two-byte tags, one byte earlier.
                        iSize = (short)((iSize & 0x7f) << 8);
                        iSize += (short)(byData[iIndex + 2] & 0xff);
                        iSize++;
                    }

                    // add two-byte tag and length
                    iSize += 2;
                }

                // done? goto next Tag
                if (iSize <= 0)
                    return -1;

                // add size of tag data
                iIndex += iSize;
            }
        }

        return -1;
    }

    /**
     * Copies the data of the tag at the given index.
     *
     * @param iIndex       the index of the tag
     * @param byData       the tag-memory to read the data from
     * @param byReturnData the buffer that receives the tag data
     * @return the number of bytes copied, -1 if the index is invalid
     */
    public static int getTagData(int iIndex, byte[] byData, byte[] byReturnData)
    {

        // Skips the tag bytes and the one or two length bytes, then copies the data. The count is
        // capped by both the buffer size and the bytes left in byData. A short buffer therefore
        // receives only the leading bytes, and a truncated tag leaves the rest of the buffer zero.
        // The callers in this class ignore the returned count.
        if (iIndex < 0 || iIndex >= byData.Length || !isTagHeaderComplete(byData, iIndex))
        {
            return -1;
        }

        int iTagSize = getTagSize(iIndex, byData);

        // For a two-byte tag, stepping past its first byte makes iIndex + 1 the length byte below.
        // Here > 1 acts like > 0, since the mask yields only 0 or 0x80.
        if ((byData[iIndex] & 0x80) > 1)
        {
            iIndex++;
        }

        // short (2 bytes) or long (3 bytes)
        int iTempArrayIndex = (((byData[iIndex + 1] & 0x80) > 1) ? (iIndex + 3) : (iIndex + 2));

        iTagSize = (iTagSize <= byReturnData.Length ? iTagSize : byReturnData.Length);
        iTagSize = Math.Min(iTagSize, byData.Length - iTempArrayIndex);

        for (int i = 0; i < iTagSize; i++)
        {
            byReturnData[i] = byData[iTempArrayIndex];
            iTempArrayIndex++;
        }

        return iTagSize;
    }

    /**
     * Returns the size of the tag at the given index.
     *
     * @param iIndex the index of the tag
     * @param byData the tag-memory to read the size from
     * @return the size of the tag, -1 if the index is invalid
     */
    public static int getTagSize(int iIndex, byte[] byData)
    {

        int iTempIndex = iIndex;

        if (byData == null || iIndex < 0 || iIndex >= byData.Length || !isTagHeaderComplete(byData, iIndex))
        {
            return -1;
        }

        if ((byData[iIndex] & 0x80) > 0)
        {
            iTempIndex = iIndex + 2;
        }
        else
        {
            iTempIndex = iIndex + 1;
        }

        // The length byte follows one or two tag bytes. With its high bit set, it and the next
        // byte form a big-endian 15-bit size, e.g. 81 20 gives 0x0120 = 288. Unlike getTagIndex's
        // step, this is the data size alone.
        if ((byData[iTempIndex] & 0x80) > 0)
        {
            byte[] iTemp = new byte[2];

            System.Array.Copy(byData, iTempIndex, iTemp, 0, 2);
            // get tag size
            if (BitConverter.IsLittleEndian)
                System.Array.Reverse(iTemp, 0, 2);

            return BitConverter.ToUInt16(iTemp, 0) & 0x7fff;
        }
        else
        {
            return byData[iTempIndex];
        }
    }

    /// <summary>
    /// True when the length byte exists and, if its high bit marks a two-byte length, the second
    /// length byte exists too. Only the header is checked, not whether all the data bytes fit. For
    /// example, 81 34 85 at the end of the array is incomplete.
    /// </summary>
    private static bool isTagHeaderComplete(byte[] byData, int iIndex)
    {
        int iSizeIndex = ((byData[iIndex] & 0x80) > 0) ? iIndex + 2 : iIndex + 1;
        if (iSizeIndex >= byData.Length)
        {
            return false;
        }
        return (byData[iSizeIndex] & 0x80) == 0 || iSizeIndex + 1 < byData.Length;
    }

    public int getParam1Map()
    {
        return param1Map;
    }

    public Byte getSampleBits()
    {
        return sampleBits;
    }

    public int getParam0Map()
    {
        return param0Map;
    }

    public Byte getPreConverter()
    {
        return preConverter;
    }

    public Byte getPostConvert()
    {
        return postConvert;
    }

    /// <summary>
    /// False for objects from Parse, which overrides the Builder's default of true.
    /// </summary>
    public bool isNativeUnits()
    {
        return nativeUnits;
    }

    /// <summary>
    /// For objects from Parse, all four raw bounds are zero.
    /// </summary>
    public int getCurRawHigh()
    {
        return curRawHigh;
    }

    public int getCurRawLow()
    {
        return curRawLow;
    }

    public int getVoltRawHigh()
    {
        return voltRawHigh;
    }

    public int getVoltRawLow()
    {
        return voltRawLow;
    }

    public Byte getParamBytes()
    {
        return paramBytes;
    }

    public double getRoundingValue()
    {
        return roundingValue;
    }

    public String getMeasType()
    {
        return measType;
    }

    public String getUnitsSI()
    {
        return unitsSI;
    }

    public String getSerialNumber()
    {
        return serialNumber;
    }

    public String getPartNumber()
    {
        return partNumber;
    }

    public String getProductName()
    {
        return productName;
    }

    public int getSubSensorNumber()
    {
        return subSensorNumber;
    }

    public double getDesignLimitLow()
    {
        return designLimitLow;
    }

    public double getDesignLimitHigh()
    {
        return designLimitHigh;
    }

    /// <summary>
    /// For objects from Parse this is 0, as are the user config limits and unitIndex; the native
    /// units and warm-up strings are null.
    /// </summary>
    public int getWarmup()
    {
        return warmup;
    }

    public float getUserConfigLow()
    {
        return userConfigLow;
    }

    public float getUserConfigHigh()
    {
        return userConfigHigh;
    }

    /// <summary>
    /// For objects from Parse this equals getDesignLimitLow, and getNativeHigh equals
    /// getDesignLimitHigh.
    /// </summary>
    public double getNativeLow()
    {
        return nativeLow;
    }

    public double getNativeHigh()
    {
        return nativeHigh;
    }

    public String getNativeUnitsString()
    {
        return nativeUnitsString;
    }

    public String getCurrentWarmUpString()
    {
        return currentWarmUpString;
    }

    public int getUnitIndex()
    {
        return unitIndex;
    }

    /// <summary>
    /// Returns the stored array itself, so changes the caller makes show here. Parse leaves it null
    /// until setDataPrecision is called.
    /// </summary>
    public double[] getDataPrecision()
    {
        return dataPrecision;
    }

    public void setDataPrecision(double[] dataPrecision)
    {
        this.dataPrecision = dataPrecision;
    }

    /// <summary>
    /// Like getDataPrecision, this is null after Parse until setValuePattern is called.
    /// </summary>
    public String[] getValuePattern()
    {
        return valuePattern;
    }

    public void setValuePattern(String[] valuePattern)
    {
        this.valuePattern = valuePattern;
    }

    /// <summary>
    /// Fluent builder: each setter stores one value and returns the same instance for chaining, so
    /// a repeated call keeps the last value. Build may be called more than once, and every result
    /// shares the Builder's array references.
    /// </summary>
    public class Builder
    {
        public byte sampleBits;
        public int param0Map = 0;
        public int param1Map = 0;
        public byte preConverter;
        public byte postConvert;
        /// <summary>
        /// The only field with a non-zero default; Parse sets it to false explicitly.
        /// </summary>
        public bool nativeUnits = true;
        public int curRawHigh;
        public int curRawLow;
        public int voltRawHigh;
        public int voltRawLow;
        public byte paramBytes;
        public Double roundingValue;
        public String measType;
        public String unitsSI;
        public String serialNumber;
        public String partNumber;
        public String productName;
        public int subSensorNumber;
        public Double designLimitLow;
        public Double designLimitHigh;
        public int warmup;
        public float userConfigLow;
        public float userConfigHigh;
        public double nativeLow;
        public double nativeHigh;
        public String nativeUnitsString;
        public String currentWarmUpString;
        public int unitIndex;
        public double[] dataPrecision;
        public String[] valuePattern;

        public Builder()
        {
        }

        public Builder SampleBits(byte sampleBits)
        {
            this.sampleBits = sampleBits;
            return this;
        }

        public Builder Param0Map(int param0Map)
        {
            this.param0Map = param0Map;
            return this;
        }

        public Builder Param1Map(int param1Map)
        {
            this.param1Map = param1Map;
            return this;
        }

        public Builder PreConverter(byte preConverter)
        {
            this.preConverter = preConverter;
            return this;
        }

        public Builder PostConvert(byte postConvert)
        {
            this.postConvert = postConvert;
            return this;
        }

        public Builder NativeUnits(bool nativeUnits)
        {
            this.nativeUnits = nativeUnits;
            return this;
        }

        public Builder CurRawHigh(int curRawHigh)
        {
            this.curRawHigh = curRawHigh;
            return this;
        }

        public Builder CurRawLow(int curRawLow)
        {
            this.curRawLow = curRawLow;
            return this;
        }

        public Builder VoltRawLow(int voltRawLow)
        {
            this.voltRawLow = voltRawLow;
            return this;
        }

        public Builder VoltRawHigh(int voltRawHigh)
        {
            this.voltRawHigh = voltRawHigh;
            return this;
        }

        public Builder ParamBytes(byte paramBytes)
        {
            this.paramBytes = paramBytes;
            return this;
        }

        public Builder RoundingValue(double roundingValue)
        {
            this.roundingValue = roundingValue;
            return this;
        }

        public Builder MeasType(String measType)
        {
            this.measType = measType;
            return this;
        }

        public Builder UnitsSI(String unitsSI)
        {
            this.unitsSI = unitsSI;
            return this;
        }

        public Builder SerialNumber(String serialNumber)
        {
            this.serialNumber = serialNumber;
            return this;
        }

        public Builder PartNumber(String partNumber)
        {
            this.partNumber = partNumber;
            return this;
        }

        public Builder ProductName(String productName)
        {
            this.productName = productName;
            return this;
        }

        public Builder SubSensorNumber(int subSensorNumber)
        {
            this.subSensorNumber = subSensorNumber;
            return this;
        }

        public Builder DesignLimitLow(double designLimitLow)
        {
            this.designLimitLow = designLimitLow;
            return this;
        }

        public Builder DesignLimitHigh(double designLimitHigh)
        {
            this.designLimitHigh = designLimitHigh;
            return this;
        }

        public Builder Warmup(int warmup)
        {
            this.warmup = warmup;
            return this;
        }

        public Builder UserConfigLow(float userConfigLow)
        {
            this.userConfigLow = userConfigLow;
            return this;
        }

        public Builder UserConfigHigh(float userConfigHigh)
        {
            this.userConfigHigh = userConfigHigh;
            return this;
        }

        public Builder NativeLow(double nativeLow)
        {
            this.nativeLow = nativeLow;
            return this;
        }

        public Builder NativeHigh(double nativeHigh)
        {
            this.nativeHigh = nativeHigh;
            return this;
        }

        public Builder NativeUnitsString(String nativeUnitsString)
        {
            this.nativeUnitsString = nativeUnitsString;
            return this;
        }

        public Builder CurrentWarmUpString(String currentWarmUpString)
        {
            this.currentWarmUpString = currentWarmUpString;
            return this;
        }

        public Builder UnitIndex(int unitIndex)
        {
            this.unitIndex = unitIndex;
            return this;
        }

        public Builder DataPrecision(double[] dataPrecision)
        {
            this.dataPrecision = dataPrecision;
            return this;
        }

        public Builder ValuePattern(String[] valuePattern)
        {
            this.valuePattern = valuePattern;
            return this;
        }

        public XferDataSmartSensor Build()
        {
            return new XferDataSmartSensor(this);
        }
    }
}
