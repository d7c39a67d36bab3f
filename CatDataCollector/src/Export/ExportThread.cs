using System.Threading;

namespace CatDataCollector.Export
{
    /// <summary>
    /// Writes the export on a worker thread, then has the form's thread open the file.
    /// </summary>
    public class ExportThread : WorkerJob
    {
        public ExportThread(ManualResetEvent startEvent, ManualResetEvent stopEvent, CatDataForm form)
            : base(startEvent, stopEvent, form, form.Output, form.mExportThreadFinished)
        {
        }
    }
}
