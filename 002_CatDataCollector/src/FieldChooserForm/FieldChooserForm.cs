using System.Windows.Forms;

namespace CatDataCollector.FieldChooserForm
{
    // PLACEHOLDER: replaced by the dialogs' work.
    public class FieldChooserForm : Form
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
