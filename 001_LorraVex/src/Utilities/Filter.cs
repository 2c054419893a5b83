
namespace LorraVex.Utilities
{
    /// <summary>
    /// Utility class for MobileAPI Device filters.
    /// </summary>
    public class Filter
    {

        /// <summary>
        /// Instatiates a device filter of type string
        /// </summary>
        /// <param name="filterType">See known device filters <see cref="DeviceFilterType"/>. Note: This class will not validate the type parameter.</param>
        /// <param name="filterValue"> Filter parameter value</param>
        public Filter(DeviceFilterType filterType, string filterValue)
        {
            // FilterType is not checked against which value field was set, so callers must read
            // the field that matches the constructor used.
            FilterType = filterType;
            FilterStringValue = filterValue;
        }

        /// <summary>
        /// Instatiates a device filter of type double
        /// </summary>
        /// <param name="filterType">See known device filters <see cref="DeviceFilterType"/>. Note: This class will not validate the type parameter.</param>
        /// <param name="filterValue"> Filter parameter value</param>
        public Filter(DeviceFilterType filterType, double filterValue)
        {
            FilterType = filterType;
            FilterDoubleValue = filterValue;
        }

        /// <summary>
        /// Instatiates a device filter of type int
        /// </summary>
        /// <param name="filterType">See known device filters <see cref="DeviceFilterType"/>. Note: This class will not validate the type parameter.</param>
        /// <param name="filterValue"> Filter parameter value</param>
        public Filter(DeviceFilterType filterType, int filterValue)
        {
            FilterType = filterType;
            FilterIntegerValue = filterValue;
        }

        /// <summary>
        /// Identifies the type of device filter vs the filter value parameter.
        /// </summary>
        public DeviceFilterType FilterType { get; set; }

        /// <summary>
        /// Filter value of type string
        /// </summary>
        public string FilterStringValue { get; set; }

        /// <summary>
        /// Filter value of type double
        /// </summary>
        public double FilterDoubleValue { get; set; }

        /// <summary>
        /// Filter value of type int
        /// </summary>
        public int FilterIntegerValue { get; set; }

    }
}
