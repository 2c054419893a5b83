using System.Globalization;

namespace LorraVex.Sensors.Xfer.RXXfer.Data;

public class PrecisionUtilities 
{
    /**
         * The method is used to calculate Base Precision values.
         *
         * @param bitSize The sensors bit size.
         * @param userLow The User Units Low value.
         * @param userHigh The User Units High value.
         * @return Returns a positive or negative integer that represents the base precision value.
         */
    public static int calculateBasePrecision(int bitSize, double userLow, double userHigh) 
    {
        // A bit size of 0 defaults to 12 bits.
        if (bitSize == 0)
        {
            bitSize = 12;
        }

        double bitValue = (Math.Pow(2, bitSize) - 1);
        // Value of one count in user units. For 12 bits over 0..100, this is 100 / 4095, about
        // 0.0244.
        double result = Math.Abs((userHigh - userLow) / bitValue);
        int basePrec = 0;

        if (result == 0)
        {
            basePrec = 0;
        }
        else if (result < 1) 
        {
            // For steps below 1, the result is the number of decimals needed. 0.0244 is at least
            // 10^-2, so the result is 2.
            for (int i = -1; i >= -(1000); i--) 
            {
                if (result >= Math.Pow(10, i)) 
                {
                    basePrec = (-i);
                    break;
                }
            }
        } 
        else 
        {
            // For steps of 1 or more, the result is negative, counting tens. A step of 250 gives
            // -2.
            for (int i = 0; i < 1000; i++) 
            { 
                if ((result >= Math.Pow(10, i)) && (result < Math.Pow(10, i + 1))) 
                {
                    basePrec = ((-i));
                    break;
                }
            }
        }
        return basePrec;
    }

    /**
         * The method calculates the Scaled Totalizable precision.
         *
         * @param basePrec The base precision value.
         * @param slope The slope value.
         * @return Returns an integer representing the Scaled Totalizable precision value.
         */
    public static int calculateScaledTotalizablePrecision(int basePrec, double slope) 
    {
        // Adds the number of decimals in the slope. A slope of 0.25 is "0.25": length 4, point at
        // index 1, so 2 is added.
        string slopeString = Math.Abs(slope).ToString(CultureInfo.InvariantCulture);
        int length = slopeString.Length;
        int decimalPlace = slopeString.IndexOf('.');
        if (decimalPlace < 0)
        {
            // With no decimal point, setting the position to the last index makes the added term
            // 0.
            decimalPlace = length - 1;
        }
        int resultPrec = (basePrec + (length - decimalPlace - 1));
        return resultPrec;
    }

    /**
         * The method is used to create the value patterns and rounding values.
         *
         * @param siPrec The SI Units precision used to create a number pattern string.
         * @param usPrec The US Customary Units precision used to create a number pattern string.
         * @return Returns a DataFormatter object with the number pattern strings and rounding values.
         */
    public static DataFormatter createValuePattAndRoundingVal(int siPrec, int usPrec) 
    {
        string siValuePattern;
        siValuePattern = "#,##0";
        bool haveInsertedDecimal = false;

        string usValuePattern;
        usValuePattern = "#,##0";
        bool haveInsertedDecimal2 = false;

        for (int i = 0; i < siPrec; i++) 
        {
            if (!haveInsertedDecimal) 
            {
                siValuePattern = siValuePattern + ".";
                haveInsertedDecimal = true;
            }
            siValuePattern = (siValuePattern + "0");
        }

        for (int i = 0; i < usPrec; i++) 
        {
            if (!haveInsertedDecimal2) 
            {
                usValuePattern = usValuePattern + ".";
                haveInsertedDecimal2 = true;
            }
            usValuePattern = (usValuePattern + "0");
        }

        // The section after ';' formats negatives. With a precision of 2 the pattern is
        // "#,##0.00;-#,##0.00".
        string[] valuePatterns = {
            siValuePattern + ";-" + siValuePattern, usValuePattern + ";-" + usValuePattern
        };

        // Rounding step is 10^-precision: a precision of 2 gives 0.01, and a negative precision
        // gives steps of 10 or more.
        double[] roundingValues = { 
            (1 / Math.Pow(10, siPrec)), (1 / Math.Pow(10, usPrec))
        };

        return new DataFormatter(valuePatterns, roundingValues);
    }
}
