/*
 * Reports the running platform, device idiom and OS version. Both enums reserve 0 for Unknown, so
 * their default value is Unknown.
 */
namespace LorraVex.Platform;

using System;

public enum Platform
{
    Unknown,
    droid,
    iOS,
    UWP,
    Mac
}

public enum Idiom
{
    Unknown,
    Desktop,
    Phone,
    Tablet
}

public interface IPlatformInfo
{
    Platform CurrentPlatform { get; }
    
    Idiom CurrentIdiom { get; }

    Version SystemVersion { get; }
}
