using System.Windows.Forms;

namespace CatDataCollector.DataFilterForm
{
    // PLACEHOLDER: replaced by the dialogs' work.
    public class DataFilterForm : Form
    {
        private CatDataEvent.CatDataEvent.DisplayEventHandler displayEvent;

        public void Populate()
        {
        }

        public void SetDisplayEvent(CatDataEvent.CatDataEvent.DisplayEventHandler handler)
        {
            displayEvent = handler;
        }
    }
}
