/*
 * A stored conductivity calibration for one sensor serial number and date. Its points are
 * ConductivityCalibrationPointInfoModel rows that are loaded, saved and deleted together through
 * Points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLiteNetExtensions.Attributes;

namespace NordeTor.UI.Models.Database
{
    /// <summary>
    /// Represents Conductivity calibration data
    /// </summary>
    public class ConductivityCalibrationModel : BaseEntityModel
    {
        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<ConductivityCalibrationPointInfoModel>? Points { get; set; }


        public DateTime CalibrationDate { get; set; }

        public uint SensorSerialNumber
        {
            get; set;
        }
    }
}
