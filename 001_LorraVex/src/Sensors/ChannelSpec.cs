/*
 * Defines a fixed catalogue of channel specifications. Each one is a shared read-only instance
 * with an Id, data, stats and Adv bit sizes, an inverted-range flag, an alarms-use-real flag and a
 * raw low and high range. Because every setter is private, the instances are created once through
 * object initializers inside the class. A static dictionary then indexes some of them by Id so
 * they can be looked up by string.
 */
using System.Collections.Generic;

namespace LorraVex.Sensors
{
    class ChannelSpec : IChannelSpec
    {
        /// <summary>
        /// Each Id matches the name of its static property (ChannelSpec1 has the Id
        /// "ChannelSpec1"). ChannelSpecs uses the Id as its key, so two entries sharing an Id would
        /// make the dictionary initializer throw and the type fail to initialize.
        /// </summary>
        public string Id { get; private set; }
        /// <summary>
        /// Stored as a byte, so any bit size from 0 to 255 fits. Entries in this table use values
        /// from 0 to 32, and 0 appears in each of the three size fields.
        /// </summary>
        public byte DataBitSize { get; private set; }
        /// <summary>
        /// Need not equal DataBitSize: ChannelSpec25 pairs 16 data bits with 32 stats bits, and
        /// ChannelSpec46 pairs 20 data bits with 16 stats bits.
        /// </summary>
        public byte StatsBitSize { get; private set; }
        public byte AdvBitSize { get; private set; }
        /// <summary>
        /// In this table, every entry whose SensorRangeLowRaw is greater than its
        /// SensorRangeHighRaw has this flag set, as ChannelSpec1 does with 3634 over 679. The flag
        /// is also set on ascending or empty ranges, such as ChannelSpec14 (160 to 3423) and
        /// ChannelSpec41 (0 to 0).
        /// </summary>
        public bool IsInvertedRange { get; private set; }
        public bool IsAlarmsUseReal { get; private set; }
        /// <summary>
        /// A plain int, so a range may start below zero, as ChannelSpec21 does at -1000. Several
        /// entries leave both ends at 0 (ChannelSpec23, ChannelSpec24 and ChannelSpec41 to
        /// ChannelSpec44).
        /// </summary>
        public int SensorRangeLowRaw { get; private set; }
        public int SensorRangeHighRaw { get; private set; }

        /// <summary>
        /// Leaves every property at its default: Id null, sizes 0, flags false and range 0 to 0.
        /// Because the setters are private, only code inside this class can set values afterwards.
        /// </summary>
        public ChannelSpec()
        {
        }

        /// <summary>
        /// Each static property returns the same instance on every access, so all channels that
        /// reference ChannelSpec1 share one object, and only this class can assign its properties.
        /// </summary>
        public static IChannelSpec ChannelSpec1 { get; } = new ChannelSpec { Id = "ChannelSpec1", DataBitSize = 12, StatsBitSize = 12, AdvBitSize = 16, IsInvertedRange = true, IsAlarmsUseReal = false, SensorRangeLowRaw = 3634, SensorRangeHighRaw = 679 };
        /// <summary>
        /// Like ChannelSpec1, this entry pairs a descending raw range with IsInvertedRange, here
        /// 908 down to 285 with 10-bit sizes.
        /// </summary>
        public static IChannelSpec ChannelSpec2 { get; } = new ChannelSpec { Id = "ChannelSpec2", DataBitSize = 10, StatsBitSize = 10, AdvBitSize = 16, IsInvertedRange = true, IsAlarmsUseReal = false, SensorRangeLowRaw = 908, SensorRangeHighRaw = 285 };
        /// <summary>
        /// Uses 32-bit data, stats and Adv sizes, the largest in the table, with a raw range of 0
        /// to 65535.
        /// </summary>
        public static IChannelSpec ChannelSpec3 { get; } = new ChannelSpec { Id = "ChannelSpec3", DataBitSize = 32, StatsBitSize = 32, AdvBitSize = 32, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 0, SensorRangeHighRaw = 65535};
        public static IChannelSpec ChannelSpec4 { get; } = new ChannelSpec { Id = "ChannelSpec4", DataBitSize = 12, StatsBitSize = 12, AdvBitSize = 16, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 160, SensorRangeHighRaw = 2724 };
        public static IChannelSpec ChannelSpec5 { get; } = new ChannelSpec { Id = "ChannelSpec5", DataBitSize = 12, StatsBitSize = 12, AdvBitSize = 16, IsInvertedRange = false, IsAlarmsUseReal = false, SensorRangeLowRaw = 308, SensorRangeHighRaw = 3931 };
        /// <summary>
        /// Has the same sizes and flags as ChannelSpec5 and ChannelSpec8; only the raw range and
        /// the Id tell these three apart.
        /// </summary>
        public static IChannelSpec ChannelSpec6 { get; } = new ChannelSpec { Id = "ChannelSpec6", DataBitSize = 12, StatsBitSize = 12, AdvBitSize = 16, IsInvertedRange = false, IsAlarmsUseReal = false, SensorRangeLowRaw = 679, SensorRangeHighRaw = 3815 };
        public static IChannelSpec ChannelSpec7 { get; } = new ChannelSpec { Id = "ChannelSpec7", DataBitSize = 15, StatsBitSize = 15, AdvBitSize = 16, IsInvertedRange = false, IsAlarmsUseReal = false, SensorRangeLowRaw = 4396, SensorRangeHighRaw = 7504 };
        public static IChannelSpec ChannelSpec8 { get; } = new ChannelSpec { Id = "ChannelSpec8", DataBitSize = 12, StatsBitSize = 12, AdvBitSize = 16, IsInvertedRange = false, IsAlarmsUseReal = false, SensorRangeLowRaw = 859, SensorRangeHighRaw = 2724 };
        public static IChannelSpec ChannelSpec9 { get; } = new ChannelSpec { Id = "ChannelSpec9", DataBitSize = 12, StatsBitSize = 12, AdvBitSize = 16, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 393, SensorRangeHighRaw = 2724 };
        public static IChannelSpec ChannelSpec10 { get; } = new ChannelSpec { Id = "ChannelSpec10", DataBitSize = 16, StatsBitSize = 16, AdvBitSize = 16, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 0, SensorRangeHighRaw = 32766 };
        public static IChannelSpec ChannelSpec11 { get; } = new ChannelSpec { Id = "ChannelSpec11", DataBitSize = 16, StatsBitSize = 16, AdvBitSize = 16, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 2555, SensorRangeHighRaw = 43579 };
        public static IChannelSpec ChannelSpec12 { get; } = new ChannelSpec { Id = "ChannelSpec12", DataBitSize = 12, StatsBitSize = 12, AdvBitSize = 16, IsInvertedRange = true, IsAlarmsUseReal = true, SensorRangeLowRaw = 3128, SensorRangeHighRaw = 1146 };
        /// <summary>
        /// Shares ChannelSpec1's range of 3634 to 679 but has 14-bit data and stats sizes, a 32-bit
        /// Adv size and IsAlarmsUseReal set. ChannelSpec37 and ChannelSpec40 use the same range
        /// with other sizes.
        /// </summary>
        public static IChannelSpec ChannelSpec13 { get; } = new ChannelSpec { Id = "ChannelSpec13", DataBitSize = 14, StatsBitSize = 14, AdvBitSize = 32, IsInvertedRange = true, IsAlarmsUseReal = true, SensorRangeLowRaw = 3634, SensorRangeHighRaw = 679 };
        public static IChannelSpec ChannelSpec14 { get; } = new ChannelSpec { Id = "ChannelSpec14", DataBitSize = 12, StatsBitSize = 12, AdvBitSize = 16, IsInvertedRange = true, IsAlarmsUseReal = true, SensorRangeLowRaw = 160, SensorRangeHighRaw = 3423 };
        public static IChannelSpec ChannelSpec15 { get; } = new ChannelSpec { Id = "ChannelSpec15", DataBitSize = 14, StatsBitSize = 14, AdvBitSize = 16, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 0, SensorRangeHighRaw = 16384 };
        public static IChannelSpec ChannelSpec16 { get; } = new ChannelSpec { Id = "ChannelSpec16", DataBitSize = 16, StatsBitSize = 16, AdvBitSize = 16, IsInvertedRange = true, IsAlarmsUseReal = true, SensorRangeLowRaw = 0, SensorRangeHighRaw = 65535 };
        public static IChannelSpec ChannelSpec17 { get; } = new ChannelSpec { Id = "ChannelSpec17", DataBitSize = 14, StatsBitSize = 14, AdvBitSize = 16, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 2, SensorRangeHighRaw = 16382 };
        /// <summary>
        /// Identical to ChannelSpec16 except that IsInvertedRange is false.
        /// </summary>
        public static IChannelSpec ChannelSpec18 { get; } = new ChannelSpec { Id = "ChannelSpec18", DataBitSize = 16, StatsBitSize = 16, AdvBitSize = 16, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 0, SensorRangeHighRaw = 65535 };
        /// <summary>
        /// Differs from ChannelSpec15 only in its 32-bit Adv size.
        /// </summary>
        public static IChannelSpec ChannelSpec19 { get; } = new ChannelSpec { Id = "ChannelSpec19", DataBitSize = 14, StatsBitSize = 14, AdvBitSize = 32, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 0, SensorRangeHighRaw = 16384 };
        public static IChannelSpec ChannelSpec20 { get; } = new ChannelSpec { Id = "ChannelSpec20", DataBitSize = 12, StatsBitSize = 12, AdvBitSize = 16, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 56, SensorRangeHighRaw = 3236 };
        /// <summary>
        /// The only entry with a negative raw low, giving a range from -1000 to 1000.
        /// </summary>
        public static IChannelSpec ChannelSpec21 { get; } = new ChannelSpec { Id = "ChannelSpec21", DataBitSize = 32, StatsBitSize = 32, AdvBitSize = 32, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = -1000, SensorRangeHighRaw = 1000 };
        public static IChannelSpec ChannelSpec22 { get; } = new ChannelSpec { Id = "ChannelSpec22", DataBitSize = 16, StatsBitSize = 16, AdvBitSize = 0, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 0, SensorRangeHighRaw = 65535 };
        /// <summary>
        /// Has data and stats sizes of 0 with a 32-bit Adv size and an empty range of 0 to 0;
        /// ChannelSpec24 sets all three sizes to 0.
        /// </summary>
        public static IChannelSpec ChannelSpec23 { get; } = new ChannelSpec { Id = "ChannelSpec23", DataBitSize = 0, StatsBitSize = 0, AdvBitSize = 32, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 0, SensorRangeHighRaw = 0 };
        public static IChannelSpec ChannelSpec24 { get; } = new ChannelSpec { Id = "ChannelSpec24", DataBitSize = 0, StatsBitSize = 0, AdvBitSize = 0, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 0, SensorRangeHighRaw = 0 };
        public static IChannelSpec ChannelSpec25 { get; } = new ChannelSpec { Id = "ChannelSpec25", DataBitSize = 16, StatsBitSize = 32, AdvBitSize = 16, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 0, SensorRangeHighRaw = 65535 };
        /// <summary>
        /// Starts a run of 8-bit entries (ChannelSpec26 to ChannelSpec29) that differ only in their
        /// raw ranges, for example 92 to 154 here against 76 to 115 in ChannelSpec27.
        /// </summary>
        public static IChannelSpec ChannelSpec26 { get; } = new ChannelSpec { Id = "ChannelSpec26", DataBitSize = 8, StatsBitSize = 8, AdvBitSize = 8, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 92, SensorRangeHighRaw = 154};
        public static IChannelSpec ChannelSpec27 { get; } = new ChannelSpec { Id = "ChannelSpec27", DataBitSize = 8, StatsBitSize = 8, AdvBitSize = 8, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 76, SensorRangeHighRaw = 115 };
        public static IChannelSpec ChannelSpec28 { get; } = new ChannelSpec { Id = "ChannelSpec28", DataBitSize = 8, StatsBitSize = 8, AdvBitSize = 8, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 0, SensorRangeHighRaw = 255 };
        public static IChannelSpec ChannelSpec29 { get; } = new ChannelSpec { Id = "ChannelSpec29", DataBitSize = 8, StatsBitSize = 8, AdvBitSize = 8, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 114, SensorRangeHighRaw = 213 };
        public static IChannelSpec ChannelSpec30 { get; } = new ChannelSpec { Id = "ChannelSpec30", DataBitSize = 32, StatsBitSize = 32, AdvBitSize = 8, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 0, SensorRangeHighRaw = 249 };
        public static IChannelSpec ChannelSpec31 { get; } = new ChannelSpec { Id = "ChannelSpec31", DataBitSize = 16, StatsBitSize = 16, AdvBitSize = 16, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 10368, SensorRangeHighRaw = 55168 };
        public static IChannelSpec ChannelSpec32 { get; } = new ChannelSpec { Id = "ChannelSpec32", DataBitSize = 0, StatsBitSize = 32, AdvBitSize = 32, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 0, SensorRangeHighRaw = 1 };
        public static IChannelSpec ChannelSpec33 { get; } = new ChannelSpec { Id = "ChannelSpec33", DataBitSize = 14, StatsBitSize = 14, AdvBitSize = 16, IsInvertedRange = false, IsAlarmsUseReal = false, SensorRangeLowRaw = 0, SensorRangeHighRaw = 5000 };
        /// <summary>
        /// Has the same sizes and range as ChannelSpec3, so the two differ only in IsInvertedRange,
        /// which is set here.
        /// </summary>
        public static IChannelSpec ChannelSpec34 { get; } = new ChannelSpec { Id = "ChannelSpec34", DataBitSize = 32, StatsBitSize = 32, AdvBitSize = 32, IsInvertedRange = true, IsAlarmsUseReal = true, SensorRangeLowRaw = 0, SensorRangeHighRaw = 65535};
        /// <summary>
        /// First of the entries with StatsBitSize 0 (ChannelSpec35 to ChannelSpec42). ChannelSpec35
        /// and ChannelSpec36 are the last two entries placed in ChannelSpecs.
        /// </summary>
        public static IChannelSpec ChannelSpec35 { get; } = new ChannelSpec { Id = "ChannelSpec35", DataBitSize = 12, StatsBitSize = 0, AdvBitSize = 12, IsInvertedRange = false, IsAlarmsUseReal = false, SensorRangeLowRaw = 0, SensorRangeHighRaw = 65536 };
        public static IChannelSpec ChannelSpec36 { get; } = new ChannelSpec { Id = "ChannelSpec36", DataBitSize = 9, StatsBitSize = 0, AdvBitSize = 0, IsInvertedRange = false, IsAlarmsUseReal = false, SensorRangeLowRaw = 0, SensorRangeHighRaw = 255 };
        public static IChannelSpec ChannelSpec37 { get; } = new ChannelSpec { Id = "ChannelSpec37", DataBitSize = 10, StatsBitSize = 0, AdvBitSize = 10, IsInvertedRange = true, IsAlarmsUseReal = true, SensorRangeLowRaw = 3634, SensorRangeHighRaw = 679 };
        public static IChannelSpec ChannelSpec38 { get; } = new ChannelSpec { Id = "ChannelSpec38", DataBitSize = 14, StatsBitSize = 0, AdvBitSize = 10, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 0, SensorRangeHighRaw = 65535 };
        public static IChannelSpec ChannelSpec39 { get; } = new ChannelSpec { Id = "ChannelSpec39", DataBitSize = 8, StatsBitSize = 0, AdvBitSize = 8, IsInvertedRange = false, IsAlarmsUseReal = false, SensorRangeLowRaw = 0, SensorRangeHighRaw = 255 };
        public static IChannelSpec ChannelSpec40 { get; } = new ChannelSpec { Id = "ChannelSpec40", DataBitSize = 12, StatsBitSize = 0, AdvBitSize = 32, IsInvertedRange = true, IsAlarmsUseReal = true, SensorRangeLowRaw = 3634, SensorRangeHighRaw = 679 };
        public static IChannelSpec ChannelSpec41 { get; } = new ChannelSpec { Id = "ChannelSpec41", DataBitSize = 12, StatsBitSize = 0, AdvBitSize = 10, IsInvertedRange = true, IsAlarmsUseReal = true, SensorRangeLowRaw = 0, SensorRangeHighRaw = 0 };
        public static IChannelSpec ChannelSpec42 { get; } = new ChannelSpec { Id = "ChannelSpec42", DataBitSize = 16, StatsBitSize = 0, AdvBitSize = 16, IsInvertedRange = true, IsAlarmsUseReal = true, SensorRangeLowRaw = 0, SensorRangeHighRaw = 0 };
        public static IChannelSpec ChannelSpec43 { get; } = new ChannelSpec { Id = "ChannelSpec43", DataBitSize = 32, StatsBitSize = 32, AdvBitSize = 32, IsInvertedRange = true, IsAlarmsUseReal = true, SensorRangeLowRaw = 0, SensorRangeHighRaw = 0 };
        public static IChannelSpec ChannelSpec44 { get; } = new ChannelSpec { Id = "ChannelSpec44", DataBitSize = 24, StatsBitSize = 24, AdvBitSize = 32, IsInvertedRange = false, IsAlarmsUseReal = false, SensorRangeLowRaw = 0, SensorRangeHighRaw = 0 };
        /// <summary>
        /// Differs from ChannelSpec16 only in its 32-bit Adv size.
        /// </summary>
        public static IChannelSpec ChannelSpec45 { get; } = new ChannelSpec { Id = "ChannelSpec45", DataBitSize = 16, StatsBitSize = 16, AdvBitSize = 32, IsInvertedRange = true, IsAlarmsUseReal = true, SensorRangeLowRaw = 0, SensorRangeHighRaw = 65535 };
        public static IChannelSpec ChannelSpec46 { get; } = new ChannelSpec { Id = "ChannelSpec46", DataBitSize = 20, StatsBitSize = 16, AdvBitSize = 32, IsInvertedRange = false, IsAlarmsUseReal = true, SensorRangeLowRaw = 0, SensorRangeHighRaw = 65535 };

        /// <summary>
        /// Static initializers run in textual order, so every ChannelSpecN property above is
        /// already assigned when this initializer reads it; placed above them, it would read a null
        /// and throw during type initialization. The dictionary holds ChannelSpec1 to ChannelSpec36
        /// under their Id strings, which the default comparer matches case-sensitively, so
        /// "channelspec1" finds nothing. ChannelSpec37 to ChannelSpec46 are reached through their
        /// static properties.
        /// </summary>
        internal static readonly Dictionary<string, IChannelSpec> ChannelSpecs = new()
        {
            { ChannelSpec1.Id,  ChannelSpec1 },
            { ChannelSpec2.Id,  ChannelSpec2 },
            { ChannelSpec3.Id,  ChannelSpec3 },
            { ChannelSpec4.Id,  ChannelSpec4 },
            { ChannelSpec5.Id,  ChannelSpec5 },
            { ChannelSpec6.Id,  ChannelSpec6 },
            { ChannelSpec7.Id,  ChannelSpec7 },
            { ChannelSpec8.Id,  ChannelSpec8 },
            { ChannelSpec9.Id,  ChannelSpec9 },
            { ChannelSpec10.Id, ChannelSpec10 },
            { ChannelSpec11.Id, ChannelSpec11 },
            { ChannelSpec12.Id, ChannelSpec12 },
            { ChannelSpec13.Id, ChannelSpec13 },
            { ChannelSpec14.Id, ChannelSpec14 },
            { ChannelSpec15.Id, ChannelSpec15 },
            { ChannelSpec16.Id, ChannelSpec16 },
            { ChannelSpec17.Id, ChannelSpec17 },
            { ChannelSpec18.Id, ChannelSpec18 },
            { ChannelSpec19.Id, ChannelSpec19 },
            { ChannelSpec20.Id, ChannelSpec20 },
            { ChannelSpec21.Id, ChannelSpec21 },
            { ChannelSpec22.Id, ChannelSpec22 },
            { ChannelSpec23.Id, ChannelSpec23 },
            { ChannelSpec24.Id, ChannelSpec24 },
            { ChannelSpec25.Id, ChannelSpec25 },
            { ChannelSpec26.Id, ChannelSpec26 },
            { ChannelSpec27.Id, ChannelSpec27 },
            { ChannelSpec28.Id, ChannelSpec28 },
            { ChannelSpec29.Id, ChannelSpec29 },
            { ChannelSpec30.Id, ChannelSpec30 },
            { ChannelSpec31.Id, ChannelSpec31 },
            { ChannelSpec32.Id, ChannelSpec32 },
            { ChannelSpec33.Id, ChannelSpec33 },
            { ChannelSpec34.Id, ChannelSpec34 },
            { ChannelSpec35.Id, ChannelSpec35 },
            { ChannelSpec36.Id, ChannelSpec36 },
        };
    }
}
