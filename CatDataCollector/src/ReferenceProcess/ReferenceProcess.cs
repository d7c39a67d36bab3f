using System.Threading;

namespace CatDataCollector.ReferenceProcess
{
    /// <summary>
    /// Writes the texts into the selected rows' logging files on a worker thread, then has the
    /// form's thread show the reloaded records.
    /// </summary>
    public class ReferenceProcess : WorkerJob
    {
        public ReferenceProcess(ManualResetEvent startEvent, ManualResetEvent doneEvent, CatDataForm form)
            : base(startEvent, doneEvent, form, form.PopulateDataGridWithReference, form.mReferenceThreadFinished)
        {
        }
    }
}
