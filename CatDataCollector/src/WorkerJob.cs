using System;
using System.Threading;

namespace CatDataCollector
{
    /// <summary>
    /// A job of the main window that runs on a worker thread: it signals its start, does the work,
    /// signals that it is done, then has the form's thread run the finishing delegate (which
    /// closes the wait dialog).
    /// </summary>
    public class WorkerJob
    {
        private readonly ManualResetEvent startEvent;
        private readonly ManualResetEvent doneEvent;
        private readonly CatDataForm form;
        private readonly Action work;
        private readonly Delegate finished;

        protected WorkerJob(ManualResetEvent startEvent, ManualResetEvent doneEvent, CatDataForm form, Action work, Delegate finished)
        {
            this.startEvent = startEvent;
            this.doneEvent = doneEvent;
            this.form = form;
            this.work = work;
            this.finished = finished;
        }

        public void Run()
        {
            startEvent.Set();
            work();
            doneEvent.Set();
            form.Invoke(finished);
        }
    }
}
