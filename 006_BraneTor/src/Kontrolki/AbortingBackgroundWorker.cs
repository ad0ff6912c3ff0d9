/*
 * Runs BackgroundWorker work while recording the executing thread, so that Abort can abort it and
 * the abort ends as a cancelled run instead of an exception.
 */
using System.ComponentModel;
using System.Threading;

namespace BraneTor.Kontrolki
{
    public class AbortingBackgroundWorker : BackgroundWorker
    {
        /// <summary>
        /// Set only while OnDoWork runs; null means there is no work to abort.
        /// </summary>
        Thread _thread;

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            _thread = Thread.CurrentThread;
            try
            {
                base.OnDoWork(e);
            }
            catch (ThreadAbortException)
            {
                e.Cancel = true; //We must set Cancel property to true!
                Thread.ResetAbort(); //Prevents ThreadAbortException propagation
            }
            finally
            {
                _thread = null;
            }
        }


        public void Abort()
        {
            // Exchange reads and clears the field atomically, so concurrent calls abort the thread
            // at most once.
            Thread thread = Interlocked.Exchange(ref _thread, null);
            if (thread != null)
            {
                thread.Abort();
            }
        }

    }
}
