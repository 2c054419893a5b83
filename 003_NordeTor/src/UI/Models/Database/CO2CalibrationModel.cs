using SQLiteNetExtensions.Attributes;

namespace NordeTor.UI.Models.Database
{
    /// <summary>
    /// CO2 calibration settings for one channel, keyed to ChannelDetailsModel. AltitudeValue is
    /// nullable when no altitude is given, and AltitudeUnitsInMetric says how to read it.
    /// </summary>
    public class CO2CalibrationModel : BaseEntityModel
    {

        [ForeignKey(typeof(ChannelDetailsModel))]
        public long ChannelDetailsId { get; set; }

        public Enums.CalibrationType CalibrationType { get; set; }

        public float? AltitudeValue { get; set; }

        public bool AltitudeUnitsInMetric { get; set; }

        public bool IsAltitudeCompansationEnabled { get; set; }

    }
}
