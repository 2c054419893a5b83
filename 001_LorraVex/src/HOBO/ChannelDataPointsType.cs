/*
 * Kinds of channel data points: data, events and CX user events, numbered 0 to 2.
 */
namespace LorraVex.HOBO;

public enum ChannelDataPointsType
{
    Data,
    Event,
    CXUserEvent,
}
