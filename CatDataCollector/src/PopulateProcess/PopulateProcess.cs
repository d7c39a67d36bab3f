using System.Threading;

namespace CatDataCollector.PopulateProcess
{
    /// <summary>
    /// Loads the grid's records on a worker thread, then has the form's thread show them.
    /// </summary>
    public class PopulateProcess : WorkerJob
    {
        public PopulateProcess(ManualResetEvent startEvent, ManualResetEvent doneEvent, CatDataForm form)
            : base(startEvent, doneEvent, form, form.PopulateDataGrid, form.mPopulateThreadFinished)
        {
        }
    }
}
