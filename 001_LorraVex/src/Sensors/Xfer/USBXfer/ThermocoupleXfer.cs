/*
 * Converts thermocouple ADC counts to a temperature for eight thermocouple types. Callers first
 * set the type and the extended-mode flag, which are instance state. DataRawToReal reads that
 * state, turns the count into millivolts with one of two formulas, and evaluates a piecewise
 * polynomial for the type. It replaces any result outside twice the type's working range with
 * -888.888. An exception inside the conversion is caught and yields 0, which lies inside every
 * doubled range and so is returned as is.
 */
namespace LorraVex.Sensors.Xfer.USBXfer;

using LorraVex.Sensors.Xfers;
using LorraVex.Devices.Properties;
using LorraVex.Sensors.Xfer.RXXfer.Data;

public class ThermocoupleXfer : BaseXfer
{
    /// <summary>
    /// The selected type drives both the conversion branch in TempC and the range check, so
    /// SetThermocoupleType has to be called before converting.
    /// </summary>
    private ThermcoupleType currentType;
    /// <summary>
    /// When true, counts go through GetMVUX100 instead of GetMV. It starts out false.
    /// </summary>
    private bool supportsExtendedThermocoupleTypes = false;

    /// <summary>
    /// Returns whatever NorsaFen.Current.GetInstance yields for this type under the key "" on each
    /// access.
    /// </summary>
    public static IXfer Shared { get { return NorsaFen.Current.GetInstance<ThermocoupleXfer>(""); } }

    public void SetThermocoupleType(ThermcoupleType type)
    {
        currentType = type;
    }

    public void SetSupportsExtendedThermocoupleTypes(bool val)
    {
        supportsExtendedThermocoupleTypes = val;
    }

    /// <summary>
    /// Converts the count with TempC, then compares the result with the limits for currentType.
    /// Note that these are the per-type limits, not the parameterless overload, so the extended
    /// flag does not change the range used here.
    /// </summary>
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        double tempC = TempC(raw);
        double[] sensorLimits = GetSensorWorkingRange(currentType);
        // Type B's lower limit of 600 is positive, so it is negated before doubling, and the
        // accepted band becomes -1200 to 3640.
        if (currentType == ThermcoupleType.Type_B)
        {
            if (tempC < -2 * sensorLimits[0] || tempC > 2 * sensorLimits[1])
            {
                return -888.888;
            }
        }
        else
        {
            // Every other type accepts twice its limits. Type K, for example, passes results from
            // -520 to 2740 and returns -888.888 outside that band.
            if (tempC < 2 * sensorLimits[0] || tempC > 2 * sensorLimits[1])
            {
                return -888.888;
            }
        }
        return tempC;
    }
    /// <summary>
    /// Dispatches on currentType. Each case chooses the millivolt formula by the extended flag and
    /// passes the result to that type's polynomial. A type outside the eight cases falls through to
    /// 0, and so does any exception, including the one the polynomial methods throw.
    /// </summary>
    private double TempC(int raw)
    {
        try
        {
            // In extended mode, K, J, E and N use gain 16, T uses 32, and S, R and B use 64, all
            // with reference 1.17.
            switch (currentType)
            {
                case ThermcoupleType.Type_K:
                    {
                        if (supportsExtendedThermocoupleTypes)
                        {
                            return TC_K_MV_to_Temp(GetMVUX100(raw, 16, 1.17));
                        }
                        else
                        {
                            // Standard mode passes GetFullRaw() as the full-scale count, together
                            // with a gain and an offset chosen per type.
                            return TC_K_MV_to_Temp(GetMV(raw, GetFullRaw(), 45.0141, 3468));
                        }
                    }
                case ThermcoupleType.Type_J:
                    {
                        if (supportsExtendedThermocoupleTypes)
                        {
                            return TC_J_MV_to_Temp(GetMVUX100(raw, 16, 1.17));
                        }
                        else
                        {
                            return TC_J_MV_to_Temp(GetMV(raw, GetFullRaw(), 52.0998, 5091));
                        }
                    }
                case ThermcoupleType.Type_S:
                    {
                        if (supportsExtendedThermocoupleTypes)
                        {
                            return TC_S_MV_to_Temp(GetMVUX100(raw, 64, 1.17));
                        }
                        else
                        {
                            return TC_S_MV_to_Temp(GetMV(raw, GetFullRaw(), 125.7958, 2246));
                        }
                    }
                case ThermcoupleType.Type_T:
                    {
                        if (supportsExtendedThermocoupleTypes)
                        {
                            return TC_T_MV_to_Temp(GetMVUX100(raw, 32, 1.17));
                        }
                        else
                        {
                            return TC_T_MV_to_Temp(GetMV(raw, GetFullRaw(), 177.5556, 42133));
                        }
                    }
                case ThermcoupleType.Type_E:
                    {
                        if (supportsExtendedThermocoupleTypes)
                        {
                            return TC_E_MV_to_Temp(GetMVUX100(raw, 16, 1.17));
                        }
                        else
                        {
                            // T, E, N, R and B share the standard gain 177.5556 and offset 42133.
                            // Only K, J and S have their own pair.
                            return TC_E_MV_to_Temp(GetMV(raw, GetFullRaw(), 177.5556, 42133));
                        }
                    }
                case ThermcoupleType.Type_N:
                    {
                        if (supportsExtendedThermocoupleTypes)
                        {
                            return TC_N_MV_to_Temp(GetMVUX100(raw, 16, 1.17));
                        }
                        else
                        {
                            return TC_N_MV_to_Temp(GetMV(raw, GetFullRaw(), 177.5556, 42133));
                        }
                    }
                case ThermcoupleType.Type_R:
                    {
                        if (supportsExtendedThermocoupleTypes)
                        {
                            return TC_R_MV_to_Temp(GetMVUX100(raw, 64, 1.17));
                        }
                        else
                        {
                            return TC_R_MV_to_Temp(GetMV(raw, GetFullRaw(), 177.5556, 42133));
                        }
                    }
                case ThermcoupleType.Type_B:
                    {
                        if (supportsExtendedThermocoupleTypes)
                        {
                            return TC_B_MV_to_Temp(GetMVUX100(raw, 64, 1.17));
                        }
                        else
                        {
                            return TC_B_MV_to_Temp(GetMV(raw, GetFullRaw(), 177.5556, 42133));
                        }
                    }
            }
        }
        catch (System.Exception)
        {
        }
        return 0;
    }

    /// <summary>
    /// Removes offset/16 from the count, adds half a count, and then scales by 2500 / (fullRaw ×
    /// gain). For example, with K's offset 3468 the count shifts by 216.75.
    /// </summary>
    private double GetMV(double raw, double fullRaw, double gain, double offset)
    {
        return (raw + 0.5 - offset / 16.0) * 2500.0 / (fullRaw * gain);
    }

    /// <summary>
    /// Treats 524288 (2^19) as zero volts, so counts from 0 to 1048576 map to -1 to +1 before being
    /// scaled by Vref / gain × 1000. For example, a count of 786432 with gain 16 gives 0.5 × 1.17 /
    /// 16 × 1000 = 36.5625.
    /// </summary>
    private double GetMVUX100(double thermocoupleRaw, double gain, double Vref)
    {
        return ((thermocoupleRaw / 524288.0) - 1) * Vref / gain * 1000.0;
    }

    private double GetFullRaw()
    {
        // Every standard-mode call passes this value as fullRaw.
        return 0;
    }

    /// <summary>
    /// Evaluates a polynomial in mv whose coefficients sit at K[power][segment]. Segment 0 covers
    /// mv up to 0, segment 1 covers up to 20.644, and segment 2 covers everything above. Values
    /// past -5.891 or 54.886 still use the edge segments. Because the checks run in order, a
    /// boundary value such as 0 takes the lower segment.
    /// </summary>
    private double TC_K_MV_to_Temp(double mv)
    {
        int index = 0;
        double[][] K = new double[][]
        {
            new double[] {0, 0, -131.8058},
            new double[] {2.51734620E+01, 25.08355000000, 48.30222},
            new double[] {-1.16628780E+00, 0.07860106, -1.646031},
            new double[] {-1.08336380E+00, -0.2503131, 0.05464731},
            new double[] {-8.97735400E-01, 0.0831527, -0.0009650715},
            new double[] {-3.73423770E-01, -0.01228034, 0.000008802193},
            new double[] {-8.66326430E-02, 0.0009804036, -0.00000003110810},
            new double[] {-1.04505980E-02, -0.00004413030, 0},
            new double[] {-5.19205770E-04, 0.000001057734, 0},
            new double[] {0, -0.00000001052755, 0}
        };
        if (mv <= -5.891)
        {
            index = 0;
        }
        else if (-5.891 <= mv && mv <= 0)
        {
            index = 0;
        }
        else if (0 <= mv && mv <= 20.644)
        {
            index = 1;
        }
        else if (20.644 <= mv && mv <= 54.886)
        {
            index = 2;
        }
        else if (54.886 <= mv)
        {
            index = 2;
        }
        else
        {
            // This branch is reached only when mv is NaN, since any other value satisfies one of
            // the comparisons. TempC catches the throw and returns 0.
            throw new System.Exception("Internal Error: Voltage out of range");
        }
        // The powers are written out as repeated multiplication. Zero entries drop terms, so
        // segment 2 is effectively degree 6 and segment 0 degree 8.
        return K[0][index] +
            K[1][index] * mv +
            K[2][index] * mv * mv +
            K[3][index] * mv * mv * mv +
            K[4][index] * mv * mv * mv * mv +
            K[5][index] * mv * mv * mv * mv * mv +
            K[6][index] * mv * mv * mv * mv * mv * mv +
            K[7][index] * mv * mv * mv * mv * mv * mv * mv +
            K[8][index] * mv * mv * mv * mv * mv * mv * mv * mv +
            K[9][index] * mv * mv * mv * mv * mv * mv * mv * mv * mv;
    }

    /// <summary>
    /// Uses the same scheme with nine rows, so up to degree 8. The segments split at 0 and 42.919,
    /// and readings beyond 69.553 keep the last segment.
    /// </summary>
    private double TC_J_MV_to_Temp(double mv)
    {
        int index = 0;
        double[][] J = new double[][]
        {
            new double[] {0, 0, -3113.58187},
            new double[] {1.95282680E+01, 19.78425000000, 300.543684},
            new double[] {-1.22861850E+00, -0.2001204, -9.9477323},
            new double[] {-1.07521780E+00, 0.01036969, 0.17027663},
            new double[] {-5.90869330E-01, -0.0002549687, -0.001430334680},
            new double[] {-1.72567130E-01, 0.000003585153, 0.00000473886084},
            new double[] {-2.81315130E-02, -0.00000005344285, 0},
            new double[] {-2.39633700E-03, 0.0000000005099890, 0},
            new double[] {-8.38233210E-05, 0, 0}
        };
        if (mv <= -8.095)
        {
            index = 0;
        }
        else if (-8.095 <= mv && mv <= 0)
        {
            index = 0;
        }
        else if (0 <= mv && mv <= 42.919)
        {
            index = 1;
        }
        else if (42.919 <= mv && mv <= 69.553)
        {
            index = 2;
        }
        else if (69.553 <= mv)
        {
            index = 2;
        }
        else
        {
            throw new System.Exception("Internal Error: Voltage out of range");
        }
        // Segment 2 has zeros from the sixth power on, so it reduces to a degree-5 polynomial.
        return J[0][index] +
            J[1][index] * mv +
            J[2][index] * mv * mv +
            J[3][index] * mv * mv * mv +
            J[4][index] * mv * mv * mv * mv +
            J[5][index] * mv * mv * mv * mv * mv +
            J[6][index] * mv * mv * mv * mv * mv * mv +
            J[7][index] * mv * mv * mv * mv * mv * mv * mv +
            J[8][index] * mv * mv * mv * mv * mv * mv * mv * mv;
    }

    /// <summary>
    /// Uses four segments. Column 0 applies up to 1.874 and column 1 up to 11.950. Because earlier
    /// checks win, column 2 takes effect only above 11.950 even though its test starts at 10.332.
    /// Column 3 covers everything above 17.536.
    /// </summary>
    private double TC_S_MV_to_Temp(double mv)
    {
        int index = 0;
        double[][] S = new double[][]
        {
            new double[] {0, 12.91507177, -80.87801117, 53338.75126},
            new double[] {184.94946, 146.6298863, 162.1573104, -12358.92298},
            new double[] {-80.0504062, -15.34713402, -8.536869453, 1092.657613},
            new double[] {102.23743, 3.145945973, 0.4719686976, -42.65693686},
            new double[] {-152.248592, -0.4163257839, -0.01441693666, 0.624720542},
            new double[] {188.821343, 0.03187963771, 0.000208161889, 0},
            new double[] {-159.085941, -0.0012916375, 0, 0},
            new double[] {82.302788, 2.183475087E-05, 0, 0},
            new double[] {-23.4181944, -1.447379511E-07, 0, 0},
            new double[] {2.7978626, 8.211272125E-09, 0, 0}
        };
        if (mv <= -0.235)
        {
            index = 0;
        }
        else if (-0.235 <= mv && mv <= 1.874)
        {
            index = 0;
        }
        else if (1.874 <= mv && mv <= 11.950)
        {
            index = 1;
        }
        else if (10.332 <= mv && mv <= 17.536)
        {
            index = 2;
        }
        else if (17.536 <= mv && mv <= 18.693)
        {
            index = 3;
        }
        else if (18.693 <= mv)
        {
            index = 3;
        }
        else
        {
            throw new System.Exception("Internal Error: Voltage out of range");
        }

        // Columns 2 and 3 end in zeros, so they act as degree-5 and degree-4 polynomials.
        return S[0][index] +
            S[1][index] * mv +
            S[2][index] * mv * mv +
            S[3][index] * mv * mv * mv +
            S[4][index] * mv * mv * mv * mv +
            S[5][index] * mv * mv * mv * mv * mv +
            S[6][index] * mv * mv * mv * mv * mv * mv +
            S[7][index] * mv * mv * mv * mv * mv * mv * mv +
            S[8][index] * mv * mv * mv * mv * mv * mv * mv * mv +
            S[9][index] * mv * mv * mv * mv * mv * mv * mv * mv * mv;
    }

    /// <summary>
    /// Uses two segments split at 0, with eight rows, so degree 7 for negative mv and degree 6
    /// above 0, where the last coefficient is zero.
    /// </summary>
    private double TC_T_MV_to_Temp(double mv)
    {
        int index = 0;
        double[][] T = new double[][]
        {
            new double[] {0, 0},
            new double[] {25.949192, 25.928},
            new double[] {-0.21316967, -0.7602961},
            new double[] {0.79018692, 0.04637791},
            new double[] {0.42527777, -0.002165394},
            new double[] {0.13304473, 6.048144E-05},
            new double[] {0.020241446, -7.293422E-07},
            new double[] {0.0012668171, 0}
        };
        if (mv <= -5.603)
        {
            index = 0;
        }
        else if (-5.603 <= mv && mv <= 0)
        {
            index = 0;
        }
        else if (0 <= mv && mv <= 20.872)
        {
            index = 1;
        }
        else if (20.872 <= mv)
        {
            index = 1;
        }
        else
        {
            throw new System.Exception("Internal Error: Voltage out of range");
        }

        return T[0][index] +
            T[1][index] * mv +
            T[2][index] * mv * mv +
            T[3][index] * mv * mv * mv +
            T[4][index] * mv * mv * mv * mv +
            T[5][index] * mv * mv * mv * mv * mv +
            T[6][index] * mv * mv * mv * mv * mv * mv +
            T[7][index] * mv * mv * mv * mv * mv * mv * mv;
    }

    /// <summary>
    /// Uses two segments split at 0: column 0 below and column 1 at or above 0, with values beyond
    /// -8.825 or 76.373 extrapolated.
    /// </summary>
    private double TC_E_MV_to_Temp(double mv)
    {
        int index = 0;
        double[][] E = new double[][]
        {
            new double[] {0, 0},
            new double[] {16.977288, 17.057035},
            new double[] {-0.4351497, -0.23301759},
            new double[] {-0.15859697, 0.0065435585},
            new double[] {-0.092502871, -7.3562749E-05},
            new double[] {-0.026084314, -1.7896001E-06},
            new double[] {-0.0041360199, 8.4036165E-08},
            new double[] {-0.0003403403, -1.3735879E-09},
            new double[] {-1.156489E-05, 1.0629823E-11},
            new double[] {0, -3.2447087E-14}
        };
        if (mv <= -8.825)
        {
            index = 0;
        }
        else if (-8.825 <= mv && mv <= 0)
        {
            index = 0;
        }
        else if (0 <= mv && mv <= 76.373)
        {
            index = 1;
        }
        else if (76.373 <= mv)
        {
            index = 1;
        }
        else
        {
            throw new System.Exception("Internal Error: Voltage out of range");
        }

        return E[0][index] +
            E[1][index] * mv +
            E[2][index] * mv * mv +
            E[3][index] * mv * mv * mv +
            E[4][index] * mv * mv * mv * mv +
            E[5][index] * mv * mv * mv * mv * mv +
            E[6][index] * mv * mv * mv * mv * mv * mv +
            E[7][index] * mv * mv * mv * mv * mv * mv * mv +
            E[8][index] * mv * mv * mv * mv * mv * mv * mv * mv +
            E[9][index] * mv * mv * mv * mv * mv * mv * mv * mv * mv;
    }

    /// <summary>
    /// Uses four segments split at 0, 20.613 and 47.513. Unlike K and J, the last check selects its
    /// own column 3, which applies above 47.513.
    /// </summary>
    private double TC_N_MV_to_Temp(double mv)
    {
        int index = 0;
        double[][] N = new double[][]
        {
            new double[] {0, 0, 19.72485, 0},
            new double[] {38.436847, 38.6896, 33.00943, 38.783277},
            new double[] {1.1010485, -1.08267, -0.3915159, -1.1612344},
            new double[] {5.2229312, 0.0470205, 0.009855391, 0.069525655},
            new double[] {7.2060525, -2.12169E-06, -0.0001274371, -0.0030090077},
            new double[] {5.8488586, -0.000117272, 7.767022E-07, 8.8311584E-05},
            new double[] {2.7754916, 5.3928E-06, 0, -1.6213839E-06},
            new double[] {0.77075166, -7.98156E-08, 0, 1.6693362E-08},
            new double[] {0.11582665, 0, 0, -7.311754E-11},
            new double[] {0.0073138868, 0, 0, 0}
        };
        if (mv <= -3.99)
        {
            index = 0;
        }
        else if (-3.99 <= mv && mv <= 0)
        {
            index = 0;
        }
        else if (0 <= mv && mv <= 20.613)
        {
            index = 1;
        }
        else if (20.613 <= mv && mv <= 47.513)
        {
            index = 2;
        }
        else if (47.513 <= mv)
        {
            index = 3;
        }
        else
        {
            throw new System.Exception("Internal Error: Voltage out of range");
        }

        return N[0][index] +
            N[1][index] * mv +
            N[2][index] * mv * mv +
            N[3][index] * mv * mv * mv +
            N[4][index] * mv * mv * mv * mv +
            N[5][index] * mv * mv * mv * mv * mv +
            N[6][index] * mv * mv * mv * mv * mv * mv +
            N[7][index] * mv * mv * mv * mv * mv * mv * mv +
            N[8][index] * mv * mv * mv * mv * mv * mv * mv * mv +
            N[9][index] * mv * mv * mv * mv * mv * mv * mv * mv * mv;
    }

    /// <summary>
    /// Uses eleven rows, so up to degree 10 in segment 0. Column 1 applies from 1.923 to 13.228,
    /// and because of check order column 2 starts above 13.228 despite its 11.361 test. Column 3
    /// covers everything above 19.739.
    /// </summary>
    private double TC_R_MV_to_Temp(double mv)
    {
        int index = 0;
        double[][] R = new double[][]
        {
            new double[] {0, 13.3458451, -81.9959942, 34061.7784},
            new double[] {188.9138, 147.264457, 155.396204, -7023.72917},
            new double[] {-93.83529, -18.4402484, -8.34219766, 558.290381},
            new double[] {130.68619, 4.03112973, 0.427943355, -19.5239464},
            new double[] {-227.0358, -0.624942836, -0.0119157791, 0.256074023},
            new double[] {351.45659, 0.0646841205, 0.000149229009, 0},
            new double[] {-389.539, -0.00445875043, 0, 0},
            new double[] {282.39471, 0.000199471015, 0, 0},
            new double[] {-126.07281, -5.31340179E-06, 0, 0},
            new double[] {31.35611, 6.4819762E-08, 0, 0},
            new double[] {-3.3187769, 0, 0, 0}
        };
        if (mv <= -0.266)
        {
            index = 0;
        }
        else if (-0.266 <= mv && mv <= 1.923)
        {
            index = 0;
        }
        else if (1.923 <= mv && mv <= 13.228)
        {
            index = 1;
        }
        else if (11.361 <= mv && mv <= 19.739)
        {
            index = 2;
        }
        else if (19.739 <= mv && mv <= 21.103)
        {
            index = 3;
        }
        else if (21.103 <= mv)
        {
            index = 3;
        }
        else
        {
            throw new System.Exception("Internal Error: Voltage out of range");
        }

        return R[0][index] +
            R[1][index] * mv +
            R[2][index] * mv * mv +
            R[3][index] * mv * mv * mv +
            R[4][index] * mv * mv * mv * mv +
            R[5][index] * mv * mv * mv * mv * mv +
            R[6][index] * mv * mv * mv * mv * mv * mv +
            R[7][index] * mv * mv * mv * mv * mv * mv * mv +
            R[8][index] * mv * mv * mv * mv * mv * mv * mv * mv +
            R[9][index] * mv * mv * mv * mv * mv * mv * mv * mv * mv +
            R[10][index] * mv * mv * mv * mv * mv * mv * mv * mv * mv * mv;
    }

    /// <summary>
    /// The table is named R but holds the B coefficients. Column 0 applies up to 2.431 and column 1
    /// above it, and a reading of 0 mV returns the constant 98.423321.
    /// </summary>
    private double TC_B_MV_to_Temp(double mv)
    {
        int index = 0;
        double[][] R = new double[][]
        {
            new double[] {98.423321, 213.15071},
            new double[] {699.715, 285.10504},
            new double[] {-847.65304, -52.742887},
            new double[] {1005.2644, 9.9160804},
            new double[] {-833.45952, -1.2965303},
            new double[] {455.08542, 0.1119587},
            new double[] {-155.23037, -0.0060625199},
            new double[] {29.88675, 0.00018661696},
            new double[] {-2.474286, -2.4878585E-06}
        };
        if (mv <= -0.291)
        {
            index = 0;
        }
        else if (-0.291 <= mv && mv <= 2.431)
        {
            index = 0;
        }
        else if (2.431 <= mv && mv <= 13.820)
        {
            index = 1;
        }
        else if (13.820 <= mv)
        {
            index = 1;
        }
        else
        {
            throw new System.Exception("Internal Error: Voltage out of range");
        }

        return R[0][index] +
            R[1][index] * mv +
            R[2][index] * mv * mv +
            R[3][index] * mv * mv * mv +
            R[4][index] * mv * mv * mv * mv +
            R[5][index] * mv * mv * mv * mv * mv +
            R[6][index] * mv * mv * mv * mv * mv * mv +
            R[7][index] * mv * mv * mv * mv * mv * mv * mv +
            R[8][index] * mv * mv * mv * mv * mv * mv * mv * mv;
    }

    /// <summary>
    /// Returns the lower and upper limit for a type, with -200 to 100 for any type not listed.
    /// DataRawToReal doubles these limits before comparing.
    /// </summary>
    private double[] GetSensorWorkingRange(ThermcoupleType type)
    {
        double[] limits = null;
        switch (type)
        {
            case ThermcoupleType.Type_J:
                {
                    limits = new double[] { -210, 760 };
                }
                break;
            case ThermcoupleType.Type_K:
                {
                    limits = new double[] { -260, 1370 };
                }
                break;
            case ThermcoupleType.Type_S:
                {
                    limits = new double[] { -50, 1720 };
                }
                break;
            case ThermcoupleType.Type_T:
                {
                    limits = new double[] { -260, 400 };
                }
                break;
            case ThermcoupleType.Type_E:
                {
                    limits = new double[] { -260, 950 };
                }
                break;
            case ThermcoupleType.Type_N:
                {
                    limits = new double[] { -260, 1300 };
                }
                break;
            case ThermcoupleType.Type_R:
                {
                    limits = new double[] { -50, 1550 };
                }
                break;
            case ThermcoupleType.Type_B:
                {
                    limits = new double[] { 600, 1820 };
                }
                break;
            default:
                {
                    limits = new double[] { -200, 100 };
                }
                break;
        }
        return limits;
    }

    /// <summary>
    /// In extended mode this defers to the per-type table. Otherwise it gives narrower limits for
    /// J, K and S only, and every other type gets -200 to 100.
    /// </summary>
    private double[] GetSensorWorkingRange()
    {
        double[] limits = null;
        if (supportsExtendedThermocoupleTypes)
        {
            limits = GetSensorWorkingRange(currentType);
        }
        else
        {
            switch (currentType)
            {
                case ThermcoupleType.Type_J:
                    {
                        limits = new double[] { 0, 750 };
                    }
                    break;
                case ThermcoupleType.Type_K:
                    {
                        limits = new double[] { 0, 1250 };
                    }
                    break;
                case ThermcoupleType.Type_S:
                    {
                        limits = new double[] { -50, 1760 };
                    }
                    break;
                default:
                    {
                        limits = new double[] { -200, 100 };
                    }
                    break;
            }
        }
        return limits;
    }
}
