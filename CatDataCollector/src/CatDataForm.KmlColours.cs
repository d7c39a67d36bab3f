/*
 * Builds KML colour strings for four display roles (special highlight, normal label, highlighted
 * label and line) from red, green and blue components stored in the CatRegistry singleton. Each
 * method reads the three components as strings through ref parameters, converts them to integers
 * and packs them in the KML aabbggrr order with a fixed opaque alpha. Any failure is logged with
 * ExceptionLog, and the method returns an empty string instead of throwing, so callers must handle
 * "".
 */
using System;
using System.Windows.Forms;
using System.Linq;


using CatCommon;
using CatCommon.CatRegistry;
using CatCommon.ExceptionLog;

namespace CatDataCollector
{
    public partial class CatDataForm : Form
    {
        /// <summary>
        /// Get string from KML special highlight colour
        /// </summary>
        /// <returns>Colour string</returns>
        private String GetKmlSpecialHighlightColour()
        {
            // This stays empty unless every step in the try block succeeds, which makes "" the
            // failure result.
            String strValue = "";
            try
            {
                String strRed = "";
                int nRed = 0;
                String strGreen = "";
                int nGreen = 0;
                String strBlue = "";
                int nBlue = 0;
                bool bValueRed = CatRegistry.Instance.GetKmlSpecialColourHighlightRed(ref strRed);
                // Convert.ToInt32 throws on an empty or non-numeric string, which jumps to the
                // catch and skips the remaining components.
                nRed = Convert.ToInt32(strRed);
                bool bValueGreen = CatRegistry.Instance.GetKmlSpecialColourHighlightGreen(ref strGreen);
                nGreen = Convert.ToInt32(strGreen);
                bool bValueBlue = CatRegistry.Instance.GetKmlSpecialColourHighlightBlue(ref strBlue);
                nBlue = Convert.ToInt32(strBlue);
                // KML orders hex as alpha, blue, green, red, so red 255, green 128 and blue 0
                // become "ff" + "00" + "80" + "ff" = "ff0080ff". "x2" pads to at least two
                // lowercase digits, so a component above 255 yields three digits and a longer
                // string.
                strValue = String.Concat("ff", nBlue.ToString("x2"), nGreen.ToString("x2"), nRed.ToString("x2"));
            }
            catch (Exception ex)
            {
                // Logs and swallows the exception, leaving strValue at "".
                ExceptionLog.Instance.Write("DataForm.GetKmlSpecialColour", ex);
            }
            return strValue;
        }

        /// <summary>
        /// Get string from KML label colour
        /// </summary>
        /// <returns>Colour string</returns>
        private String GetKmlLabelNormalColour()
        {
            // Same steps as the special highlight colour, but reads the normal label components.
            String strValue = "";
            try
            {
                String strRed = "";
                int nRed = 0;
                String strGreen = "";
                int nGreen = 0;
                String strBlue = "";
                int nBlue = 0;
                bool bValueRed = CatRegistry.Instance.GetKmlLabelColourNormalRed(ref strRed);
                nRed = Convert.ToInt32(strRed);
                bool bValueGreen = CatRegistry.Instance.GetKmlLabelColourNormalGreen(ref strGreen);
                nGreen = Convert.ToInt32(strGreen);
                bool bValueBlue = CatRegistry.Instance.GetKmlLabelColourNormalBlue(ref strBlue);
                nBlue = Convert.ToInt32(strBlue);
                // Fully opaque "ff" alpha, followed by blue, green and red as two-digit hex.
                strValue = String.Concat("ff", nBlue.ToString("x2"), nGreen.ToString("x2"), nRed.ToString("x2"));
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("DataForm.GetKmlNormalLogColour", ex);
            }
            return strValue;
        }

        /// <summary>
        /// Get string from KML label highlight colour
        /// </summary>
        /// <returns>Colour string</returns>
        private String GetKmlLabelHighlightColour()
        {
            // Reads the highlighted label components and otherwise works like the normal label
            // method.
            String strValue = "";
            try
            {
                String strRed = "";
                int nRed = 0;
                String strGreen = "";
                int nGreen = 0;
                String strBlue = "";
                int nBlue = 0;
                bool bValueRed = CatRegistry.Instance.GetKmlLabelColourHighlightRed(ref strRed);
                nRed = Convert.ToInt32(strRed);
                bool bValueGreen = CatRegistry.Instance.GetKmlLabelColourHighlightGreen(ref strGreen);
                nGreen = Convert.ToInt32(strGreen);
                bool bValueBlue = CatRegistry.Instance.GetKmlLabelColourHighlightBlue(ref strBlue);
                nBlue = Convert.ToInt32(strBlue);
                strValue = String.Concat("ff", nBlue.ToString("x2"), nGreen.ToString("x2"), nRed.ToString("x2"));
            }
            catch (Exception ex)
            {
                // Logs the exception, and the method returns "" for the highlighted label colour.
                ExceptionLog.Instance.Write("DataForm.GetKmlNormalLogColour", ex);
            }
            return strValue;
        }

        /// <summary>
        /// Get string from KML line colour
        /// </summary>
        /// <returns>Colour string</returns>
        private String GetKmlLineColour()
        {
            // Reads the line colour components and packs them the same way, returning "" when any
            // component cannot be converted.
            String strValue = "";
            try
            {
                String strRed = "";
                int nRed = 0;
                String strGreen = "";
                int nGreen = 0;
                String strBlue = "";
                int nBlue = 0;
                bool bValueRed = CatRegistry.Instance.GetKmlLineColourRed(ref strRed);
                nRed = Convert.ToInt32(strRed);
                bool bValueGreen = CatRegistry.Instance.GetKmlLineColourGreen(ref strGreen);
                nGreen = Convert.ToInt32(strGreen);
                bool bValueBlue = CatRegistry.Instance.GetKmlLineColourBlue(ref strBlue);
                nBlue = Convert.ToInt32(strBlue);
                // Component order is blue, green, red after the alpha, the reverse of the order in
                // which the registry values are read.
                strValue = String.Concat("ff", nBlue.ToString("x2"), nGreen.ToString("x2"), nRed.ToString("x2"));
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("DataForm.GetKmlLineColour", ex);
            }
            return strValue;
        }
    }
}
