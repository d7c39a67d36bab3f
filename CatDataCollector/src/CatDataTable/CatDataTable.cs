using System.Data;

namespace CatDataCollector.CatDataTable
{
    /// <summary>
    /// The records that the grid shows, with their counts for the status bar.
    /// </summary>
    public class CatDataTable
    {
        public static readonly CatDataTable Instance = new CatDataTable();

        public DataTable mDataTable = new DataTable();
        public int mRows;
        public int mColumns;
    }
}
