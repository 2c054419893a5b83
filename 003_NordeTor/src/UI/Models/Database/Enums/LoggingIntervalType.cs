/*
 * Logging interval kind: a single interval or multiple intervals.
 */
using System;

namespace NordeTor.UI.Models.Database.Enums
{
    public enum LoggingIntervalType
    {
        Single,
        Multiple
    }
}
