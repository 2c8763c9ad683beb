// Stand-in for the tasks that LeanCloud's storage SDK returns: the in-process store answers at once, so its tasks are
// already completed, and a continuation given to ContinueWith runs right away on the calling (game) thread.
using System;
using System.Threading.Tasks;

namespace LeanCloud
{
    /// <summary>
    /// A completed task of the stand-in store (SaveAsync).
    /// </summary>
    public class AVTask : Task
    {
        internal AVTask() : base(() => { })
        {
            RunSynchronously();
        }

        /// <summary>
        /// Runs the continuation now, on this thread; its exception faults the returned task, as a continuation's would.
        /// </summary>
        public new Task ContinueWith(Action<Task> continuationAction)
        {
            return AVTaskRunner.Run(() => continuationAction(this));
        }
    }

    /// <summary>
    /// A completed task with a result of the stand-in store (FindAsync, CountAsync).
    /// </summary>
    public class AVTask<TResult> : Task<TResult>
    {
        internal AVTask(TResult result) : base(() => result)
        {
            RunSynchronously();
        }

        /// <summary>
        /// Runs the continuation now, on this thread; its exception faults the returned task, as a continuation's would.
        /// </summary>
        public new Task ContinueWith(Action<Task<TResult>> continuationAction)
        {
            return AVTaskRunner.Run(() => continuationAction(this));
        }
    }

    internal static class AVTaskRunner
    {
        internal static Task Run(Action action)
        {
            try
            {
                action();
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log("LeanCloud >> continuation failed: " + e);
                return Task.FromException(e);
            }
        }
    }
}
