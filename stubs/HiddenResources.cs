// Stand-in for the program's hidden string table and embedded images, whose contents the first
// commit does not hold and which are not decoded here. Every string lookup answers a placeholder
// that names its id ("#1195"), distinct for each id; every image is a blank placeholder.
// GeneratedHelpers.StringTable.Get and CatCommon.CommonData.Resource.GetResourceString share one
// id space and so one lookup.
using System.Drawing;

namespace GeneratedHelpers
{
    public static class StringTable
    {
        public static string Get(int id)
        {
            return "#" + id;
        }
    }

    public static class EmbeddedType
    {
        public static Bitmap Reference { get { return new Bitmap(16, 16); } }
        public static Bitmap KML { get { return new Bitmap(16, 16); } }
        public static Bitmap ExportCSV { get { return new Bitmap(16, 16); } }
    }
}

namespace CatCommon.CommonData
{
    public static class Resource
    {
        public static string GetResourceString(int id)
        {
            return GeneratedHelpers.StringTable.Get(id);
        }
    }
}
