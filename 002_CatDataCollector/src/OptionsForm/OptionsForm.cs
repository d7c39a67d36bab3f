using System.Data;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using CatCommon.CatRegistry;
using CatCommon.CommonData;

namespace CatDataCollector.OptionsForm
{
    // PLACEHOLDER: replaced by the dialogs' work.
    public class OptionsForm : Form
    {
        private CatDataEvent.CatDataEvent.DisplayEventHandler displayEvent;

        public OptionsForm()
        {
            ApplyDateFormat();
        }

        public void SetDisplayEvent(CatDataEvent.CatDataEvent.DisplayEventHandler handler)
        {
            displayEvent = handler;
        }

        /// <summary>
        /// Makes the program's culture write and read short dates in the saved date format, so
        /// that the grid's date cells (DateTime values) show, export and read back in it. The
        /// grid's table is made anew, since a table reads dates with the culture it was made in;
        /// the next load fills and binds it.
        /// </summary>
        public static void ApplyDateFormat()
        {
            CultureInfo culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
            culture.DateTimeFormat.DateSeparator = "/";
            culture.DateTimeFormat.ShortDatePattern = Date.Pattern(CatRegistry.Instance.GetDateFormat());
            CultureInfo.DefaultThreadCurrentCulture = culture;
            Thread.CurrentThread.CurrentCulture = culture;
            CatDataTable.CatDataTable.Instance.mDataTable = new DataTable();
        }
    }
}
