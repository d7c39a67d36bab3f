using System;
using System.Globalization;

namespace CatCommon.CommonData
{
    /// <summary>
    /// The unit systems in which depths are shown.
    /// </summary>
    public enum DepthFormat
    {
        Format_Metric,
        Format_Imperial
    }

    /// <summary>
    /// Depths as the units log them: a 16-bit count of millimetres.
    /// </summary>
    public static class Depth
    {
        private const double MillimetresPerFoot = 304.8;

        /// <summary>
        /// The raw depth, given as hex text such as "04D2", in metres or feet with two decimals.
        /// </summary>
        public static string ConvertToDepthFormat(string rawHex, DepthFormat format)
        {
            double millimetres = Convert.ToUInt16(rawHex, 16);
            double depth = format == DepthFormat.Format_Imperial ? millimetres / MillimetresPerFoot : millimetres / 1000;
            return depth.ToString("0.00", CultureInfo.CurrentCulture);
        }

        public static string GetUnits(DepthFormat format)
        {
            return format == DepthFormat.Format_Imperial ? "ft" : "m";
        }
    }
}
