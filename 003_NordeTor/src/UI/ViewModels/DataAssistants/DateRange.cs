using System;

namespace NordeTor.UI.ViewModels.DataAssistants;

/// <summary>
/// The time span a data file covers, from its first to its last reading.
/// </summary>
public class DateRange
{
    public DateRange(DateTime start, DateTime end)
    {
        Start = start;
        End = end;
    }

    public DateTime Start { get; }

    public DateTime End { get; }

    /// <summary>
    /// The span both ranges cover: the later start and the earlier end. Ranges that do not
    /// overlap give a start after the end.
    /// </summary>
    public DateRange Intersect(DateRange other)
    {
        var start = Start > other.Start ? Start : other.Start;
        var end = End < other.End ? End : other.End;
        return new DateRange(start, end);
    }

    public override string ToString() => $"{Start} - {End}";
}
