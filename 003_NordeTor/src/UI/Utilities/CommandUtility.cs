using System;
using System.Threading.Tasks;
using NordeTor.BL.Helpers;

namespace NordeTor.UI.Utilities
{
    /// <summary>
    /// Helpers for running tasks that nobody awaits
    /// </summary>
    public static class CommandUtility
    {
        #region Methods

        /// <summary>
        /// Runs the task without awaiting it. An exception it throws is logged and handed to
        /// <paramref name="onException"/>, never rethrown, so the returned task always completes.
        /// </summary>
        /// <param name="task">The task to run</param>
        /// <param name="onException">Exception handling code</param>
        /// <param name="keepTargetContext">If set to <see langword="true"/>, continues on the captured SynchronizationContext (the main thread)</param>
        public static async Task SafeFireAndForget(this Task task, Action<Exception> onException = null, bool keepTargetContext = false)
        {
            try
            {
                await task.ConfigureAwait(keepTargetContext);
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(ex.Message, ex.StackTrace);
                onException?.Invoke(ex);
            }
        }

        #endregion
    }
}
