/*
 * Static lookup tables of part names, factors and unit keys for the scaling assistants.
 */
namespace LorraVex.Common.Devices.Properties;

public class ScalingAssistantModel
{

      /// <summary>
      /// Both WATTNODE arrays hold 11 entries, so an index into the parts list is also valid in the
      /// factors list.
      /// </summary>
      public static readonly string[] WATTNODE_PARTS =
      {
          "T-WNA-3Y-208", "T-WNA-3Y-480", "T-WNA-3D-240", "T-WNA-3D-480",
          "T-WNB-3Y-208", "T-WNB-3Y-480", "T-WNB-3D-240", "T-WNB-3D-480",
          "T-WNB-3Y-400", "T-WNB-3D-400", "T-WNB-3Y-600"
      };

      public static readonly double[] WATTNODE_FACTORS =
      {
          0.025, 0.057708, 0.025, 0.057708,
          0.025, 0.057708, 0.025, 0.057708,
          0.047917, 0.047917, 0.072292
      };

      public static readonly string[] VERIS_PARTS =
      {
          "T-VER-8051-300", "T-VER-8053-800"
      };

      /// <summary>
      /// There are four factors against two Veris parts, so these two arrays are not the same
      /// length.
      /// </summary>
      public static readonly double[] VERIS_FACTORS =
      {
          0.1, 0.25, 0.5, 1.0
      };

      public static readonly string[] OTHER_PARTS =
      {
          "Wh/pulse per CT Rated Amp", "Wh/pulse", "kWh/pulse"
      };

      public static readonly string[] OTHER_FACTORS_UNIT =
      {
          "wh.pulse.per.ct.rated.amp", "wh.pulse", "kwh.pulse"
      };
}
