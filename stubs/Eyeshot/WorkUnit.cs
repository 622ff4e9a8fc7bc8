// Stands in for devDept's WorkUnit (the Eyeshot CAD library, not served): a piece of work run on
// a BackgroundWorker, which reports its progress and stops when cancelled. Only the members the
// callers use.
using System.ComponentModel;

namespace devDept
{
    public abstract class WorkUnit
    {
        public abstract void DoWork(BackgroundWorker worker, DoWorkEventArgs doWorkEventArgs);

        /// <summary>
        /// Reports done of total as a percentage with the given text. A worker that does not report
        /// progress is left alone. The flag some callers add is taken as given and changes nothing
        /// here.
        /// </summary>
        protected void UpdateProgress(int done, int total, string text, BackgroundWorker worker, bool flag = true)
        {
            if (worker != null && worker.WorkerReportsProgress && total > 0)
            {
                worker.ReportProgress((int)(100L * done / total), text);
            }
        }

        /// <summary>
        /// Reports progress, then returns false and marks the work cancelled once cancellation was
        /// asked for; the caller stops on false.
        /// </summary>
        protected bool UpdateProgressAndCheckCancelled(int done, int total, string text, BackgroundWorker worker, DoWorkEventArgs doWorkEventArgs)
        {
            UpdateProgress(done, total, text, worker);
            if (worker != null && worker.CancellationPending)
            {
                doWorkEventArgs.Cancel = true;
                return false;
            }

            return true;
        }
    }
}
