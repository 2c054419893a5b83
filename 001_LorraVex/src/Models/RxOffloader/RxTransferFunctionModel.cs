using LorraVex.HoboTalk;
using System;

namespace LorraVex.Models.RxOffloader
{
    /// <summary>
    /// Transfer function for sensor(s)
    /// </summary>
    public class RxTransferFunctionModel
    {
        /// <summary>
        /// e.g MX2203
        /// </summary>
        public string? Product { get; set; }

        /// <summary>
        /// USB Product code
        /// </summary>
        public string? ProductCode { get; set; }

        /// <summary>
        /// Measurement type
        /// </summary>
        public string? MeasurementType { get; set; }

        /// <summary>
        /// SI Unit type of value e.g F, C
        /// </summary>
        public string? UnitSI { get; set; }

        /// <summary>
        /// DB ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Measurement type ID
        /// </summary>
        public int? MeasurementTypeId { get; set; }

        /// <summary>
        /// Transfer function type
        /// </summary>
        public TransferFunctionType TransferTypeId { get; set; }

        /// <summary>
        /// Values associated with the transform function
        /// </summary>
        public string TransferFunctionValues { get; set; }

        /// <summary>
        /// Transfer function type for conversion.
        /// </summary>
        public Type? Xfer { get; set; }
    }
}
