/*
 * Pairs a HoboTalk scaling value with a flag marking it separate.
 */
namespace LorraVex.Common.HOBO;

internal class ScalingInfo
{
    #region Variables

    public bool IsSeparate { get; set; }
    public HoboTalk.Scaling Scaling { get; set; }

    #endregion Variables
}
