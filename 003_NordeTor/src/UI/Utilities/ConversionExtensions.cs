using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace NordeTor.UI.Utilities
{
    /// <summary>
    /// Conversions of stored values for display and for file names.
    /// </summary>
    public static class ConversionExtensions
    {
        /// <summary>
        /// Reads a cloud time stamp, milliseconds since the Unix epoch, as a UTC instant.
        /// </summary>
        public static DateTimeOffset UnixTimeStampToDateTimeOffset(this long unixTimeStampMilliseconds)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(unixTimeStampMilliseconds);
        }

        /// <summary>
        /// Drops the characters the file system does not allow in a file name.
        /// </summary>
        public static string RemoveInvalidCharactersForFileName(this string fileName)
        {
            var invalidCharacters = Path.GetInvalidFileNameChars();
            return new string(fileName.Where(c => !invalidCharacters.Contains(c)).ToArray());
        }

        /// <summary>
        /// Builds the formatted text of a release note the way the message dialog shows a message
        /// with links: each <c>&lt;a href="…"&gt;…&lt;/a&gt;</c> anchor becomes a span that opens
        /// its address when tapped, and the text around the anchors stays plain. A note without
        /// anchors gives one plain span.
        /// </summary>
        public static FormattedString ParseReleaseNotesText(this string releaseNotesText)
        {
            var formattedString = new FormattedString();
            var lastMatchEnd = 0;

            foreach (Match anchor in Regex.Matches(releaseNotesText, @"<a\s+href\s*=\s*""([^""]+)""[^>]*>(.*?)<\/a>", RegexOptions.IgnoreCase))
            {
                if (anchor.Index > lastMatchEnd)
                {
                    formattedString.Spans.Add(new Span { Text = releaseNotesText.Substring(lastMatchEnd, anchor.Index - lastMatchEnd) });
                }

                var href = anchor.Groups[1].Value;
                var link = new Span
                {
                    Text = anchor.Groups[2].Value,
                    TextColor = (Color)Application.Current.Resources["SecondaryTextColor"]
                };
                link.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(async _ => await Browser.Default.OpenAsync(href))
                });
                formattedString.Spans.Add(link);
                lastMatchEnd = anchor.Index + anchor.Length;
            }

            if (lastMatchEnd < releaseNotesText.Length)
            {
                formattedString.Spans.Add(new Span { Text = releaseNotesText.Substring(lastMatchEnd) });
            }

            return formattedString;
        }
    }
}
