using System.Windows.Forms;

namespace CatCommon.KMLOptionsForm
{
    // PLACEHOLDER: replaced by the dialogs' work.
    public class KMLOptionsForm : Form
    {
    }
}
