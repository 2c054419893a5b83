/*
 * Holds a device's calibration record: crystal and temperature trims, a calibration date, serial
 * text, phase calibration bytes and a list of per-channel entries. Clone copies the fields
 * shallowly. The typed Equals checks the fields in a fixed order and stops at the first mismatch.
 */
using LorraVex.Abstractions.Devices.Properties;
using LorraVex.Common.Utilities;
using System;
using System.Linq;

namespace LorraVex.Common.Devices.Properties
{
    /// <inheritdoc cref="IEEPROMData"/>
    [ReviewLater("Rename this to follow pascal case for consistency")]
    public class EEPROMData : IEEPROMData
    {
        /// <inheritdoc cref="IEEPROMData.CrystalCalib"/>
        public short CrystalCalib { get; set; }

        /// <inheritdoc cref="IEEPROMData.CalibrationDate"/>
        public DateTime CalibrationDate { get; set; }

        /// <inheritdoc cref="IEEPROMData.EEPROMSerialString"/>
        public string EEPROMSerialString { get; set; }

        /// <inheritdoc cref="IEEPROMData.PhaseCalib"/>
        public byte[] PhaseCalib { get; set; }

        /// <inheritdoc cref="IEEPROMData.TemperatureTrim"/>
        public int TemperatureTrim { get; set; }

        /// <inheritdoc cref="IEEPROMData.Channels"/>
        public System.Collections.Generic.List<IEEPROMChannel> Channels { get; set; }

        /// <inheritdoc/>
        public object Clone()
        {
            // PhaseCalib and Channels are assigned by reference, so the clone shares the same byte
            // array and the same list; adding a channel to one shows up in the other.
            return new EEPROMData()
            {
                CrystalCalib = this.CrystalCalib,
                CalibrationDate = this.CalibrationDate,
                EEPROMSerialString = this.EEPROMSerialString,
                PhaseCalib = this.PhaseCalib,
                TemperatureTrim = this.TemperatureTrim,
                Channels = this.Channels
            };
        }

        /// <inheritdoc/>
        public bool Equals(IEEPROMData other)
        {
            bool areEqual = this.CrystalCalib == other.CrystalCalib;
            // DateTime equality compares ticks only, so two dates with the same ticks but a
            // different Kind count as equal.
            areEqual = areEqual && this.CalibrationDate == other.CalibrationDate;
            // String == compares by value and treats two nulls as equal.
            areEqual = areEqual && this.EEPROMSerialString == other.EEPROMSerialString;
            // PhaseCalib is compared by contents.
            areEqual = areEqual && (this.PhaseCalib == other.PhaseCalib
                || (this.PhaseCalib != null && other.PhaseCalib != null && this.PhaseCalib.SequenceEqual(other.PhaseCalib)));
            areEqual = areEqual && this.TemperatureTrim == other.TemperatureTrim;
            // Channels match when both lists hold equal channels in the same order,
            // using the per-channel Equals.
            areEqual = areEqual && (this.Channels == other.Channels
                || (this.Channels != null && other.Channels != null && this.Channels.SequenceEqual(other.Channels)));
            return areEqual;
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            // Any object that is not an EEPROMData, including null, gives false without calling
            // the typed Equals.
            if (obj is EEPROMData other)
                return this.Equals(other);

            return false;
        }
    }
}
