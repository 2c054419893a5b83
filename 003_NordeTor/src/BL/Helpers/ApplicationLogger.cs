/*
 * Writes log lines through the ILogger that the static constructor takes once from
 * NorsaFen.Current, so that locator must be ready before any member is first used. The static
 * overloads tag only the member name, while the extension overloads on object also add the
 * caller's runtime type name.
 */
using System;
using System.Runtime.CompilerServices;
using LorraVex.Logs;
using LorraVex;

namespace NordeTor.BL.Helpers
{
    /// <summary>
    /// Prefixes every entry with "NordeTor =&gt;" and the calling member name, which
    /// CallerMemberName fills in at compile time.
    /// </summary>
    public static class ApplicationLogger
    {
        static ILogger _logger;

        static ApplicationLogger()
        {
            _logger = NorsaFen.Current.Logger;
        }

        public static void _LogInfo(string log, [CallerMemberName] string methodName = "")
        {
            _logger.Information($"NordeTor => {methodName} (): {log}");
        }

        /// <summary>
        /// Unlike the extension form, it writes the stack trace at verbose level even when the
        /// stack trace is empty.
        /// </summary>
        public static void _LogError(string log, string stackTrace = "", [CallerMemberName] string methodName = "")
        {
            _logger.Error($"NordeTor => {methodName} (): {log}");
            _logger.Verbose(stackTrace);
        }

        /// <summary>
        /// Called as this._LogInfo("x") inside InternetFailurePolicy.ExecuteWorkItemAsync, it
        /// writes "NordeTor =&gt; InternetFailurePolicy.ExecuteWorkItemAsync(): x"; a null receiver
        /// throws at GetType.
        /// </summary>
        public static void _LogInfo(this object callerType, string log, [CallerMemberName] string methodName = "")
        {
            string callerTypeName = callerType.GetType().Name;
            string logStr = GetFormattedLogString(log, callerTypeName, methodName);
            _logger.Information(logStr);
        }

        public static void _LogError(this object callerType, string log, string stackTrace = "",
            [CallerMemberName] string methodName = "")
        {
            string callerTypeName = callerType.GetType().Name;
            _logger.Error(GetFormattedLogString(log, callerTypeName, methodName));
            if (string.IsNullOrEmpty(stackTrace))
                return;

            _logger.Verbose(stackTrace);
        }

        static string GetFormattedLogString(string log, string callerTypeName, string methodName)
        {
            try
            {
                return $"NordeTor => {callerTypeName}.{methodName}(): {log}";
            }
            catch (OutOfMemoryException)
            {
                // The fallback keeps the type and member names but drops the message text.
                return $"Logs are not available => Out of memory exception occured while building logs for {callerTypeName}.{methodName}";
            }
        }
    }
}
