using Android.Runtime;

namespace Com.Google.Android.Play.Core.Tasks
{
    /// <summary>
    /// The outcome of a Play Core call. The tasks made here are complete when they are made: they
    /// carry either a result or the exception they failed with.
    /// </summary>
    [Register("com/google/android/play/core/tasks/Task", DoNotGenerateAcw = true)]
    public class Task : global::Java.Lang.Object
    {
        readonly global::Java.Lang.Object result;
        readonly global::Java.Lang.Exception exception;

        internal Task(global::Java.Lang.Object result, global::Java.Lang.Exception exception)
        {
            this.result = result;
            this.exception = exception;
        }

        /// <summary>
        /// True when the task completed without an exception.
        /// </summary>
        public virtual bool IsSuccessful
        {
            get { return exception == null; }
        }

        /// <summary>
        /// The result of the completed task; the exception it failed with is thrown instead.
        /// </summary>
        public virtual global::Java.Lang.Object GetResult(global::Java.Lang.Class p0)
        {
            if (exception != null)
            {
                throw exception;
            }
            return result;
        }

        /// <summary>
        /// The task is already complete, so the listener is told at once.
        /// </summary>
        public virtual Task AddOnCompleteListener(IOnCompleteListener p0)
        {
            p0.OnComplete(this);
            return this;
        }
    }
}
