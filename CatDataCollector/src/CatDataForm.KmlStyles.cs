/*
 * Writes the KML style block for placemarks. It first reads icon, label and line settings from
 * CatRegistry, then writes four Style elements: normal, highlight, special and the highlighted
 * special. An optional line Style follows, then two StyleMaps that pair normal and highlight keys
 * with style URLs. Icon colours come from helper methods that build "ff" plus blue, green and red
 * hex pairs from the registry channel values. Every method here catches and logs its own
 * exceptions, so none of them throws to its caller.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using CatCommon.ExceptionLog;
using CatCommon.CatRegistry;
using CatCommon.Globals;

namespace CatDataCollector
{
    public partial class CatDataForm : Form
    {
        #region private Method [createKmlStyleElement (+createNormalPinColour: +createHighlightPinColour:)]

        /// <summary>
        /// Writes the style elements at the writer's current position and leaves it after the last
        /// StyleMap. It reads every registry value before writing anything. So a failed read or
        /// conversion, such as an empty or non-numeric string in Convert.ToInt32, jumps to the
        /// catch before any element starts. A failure during writing instead leaves whatever
        /// elements were already written in the writer.
        /// </summary>
        private void createKmlStyleElement(XmlTextWriter xtw)
        {
            try
            {
                string pin = string.Empty;
                // Scales are stored as whole-number tenths. A registry value of 12 becomes 12 /
                // 10f = 1.2. Without the float cast the division would be integer division and 12
                // would give 1.
                bool res = CatRegistry.Instance.GetKmlIconScale(ref pin);
                float iconScale = Convert.ToInt32(pin) / (float)10;

                // These helpers catch their own failures and fall back to "ffffffff", opaque white
                // in KML's aabbggrr order. A bad colour therefore never stops the styles from
                // being written.
                string normalPinColour = createNormalPinColour();
                string highlightPinColour = createHighlightPinColour();

                string special = string.Empty;
                res = CatRegistry.Instance.GetKmlSpecialScale(ref special);
                // The special icon uses its own scale, again in tenths, so a stored 8 gives 0.8.
                float specialScale = Convert.ToInt32(special) / (float)10;

                string specialNormalColour = createSpecialNormalColour();
                string specialHighlightColour = GetKmlSpecialHighlightColour();

                string labelColourOpacity = string.Empty;
                res = CatRegistry.Instance.GetKmlLabelColourOpacity(ref labelColourOpacity);
                int labelOpacity = Convert.ToInt32(labelColourOpacity);

                string labelNormalColour = GetKmlLabelNormalColour();
                string labelHighlightColour = GetKmlLabelHighlightColour();

                string displayLine = string.Empty;
                res = CatRegistry.Instance.GetKmlDisplayLine(ref displayLine);
                // Convert.ToBoolean accepts only "True" or "False", in any letter case. Any other
                // text throws, which abandons the whole style block.
                bool displayTheLine = Convert.ToBoolean(displayLine);

                string lineWidth = string.Empty;
                res = CatRegistry.Instance.GetKmlLineWidth(ref lineWidth);
                int lineThickness = Convert.ToInt32(lineWidth);

                string lineColourOpacity = GetKmlLineColour();

                string scale = string.Empty;
                res = CatRegistry.Instance.GetKmlLabelScale(ref scale);
                // The label scale uses the same tenths rule as the icon scales. It is shared by
                // the normal and special styles, and both highlight styles add 0.2 to it.
                float labelScale = Convert.ToInt32(scale) / (float)10;

                string iconPath = string.Empty;
                // The normal and highlight styles share this icon path, and the two special styles
                // share the special path read next.
                res = CatRegistry.Instance.GetKmlIconPath(ref iconPath);

                string specialIconPath = string.Empty;
                res = CatRegistry.Instance.GetKmlSpecialPath(ref specialIconPath);

                //------------------------------------------------------
                xtw.WriteStartElement(Constants.KmlTagStyle);
                // Each Style gets a distinct id from Constants, so the four icon styles and the
                // line style can be told apart in the output.
                xtw.WriteAttributeString(Constants.KmlAttributeId, Constants.KmlAttributeNormal);

                xtw.WriteStartElement(Constants.KmlTagIconStyle);
                xtw.WriteElementString(Constants.KmlTagColour, normalPinColour);
                // InvariantCulture keeps the decimal point a dot, for example "1.2" rather than
                // "1,2" under cultures that use a comma. This keeps the number readable by KML
                // parsers whatever the machine's locale.
                xtw.WriteElementString(Constants.KmlTagScale, iconScale.ToString(CultureInfo.InvariantCulture));

                xtw.WriteStartElement(Constants.KmlTagIcon);
                xtw.WriteElementString(Constants.KmlTagHref, iconPath);
                xtw.WriteEndElement();

                // The hotspot marks the point of the icon that sits on the coordinate. Its x and y
                // come from Constants and are measured as fractions of the icon size. The yunits
                // attribute also takes the KmlAttributeXUnitsFraction value.
                xtw.WriteStartElement(Constants.KmlTagHotspot);

                xtw.WriteAttributeString(Constants.KmlAttributeX, Constants.KmlAttributePinHotspotX);
                xtw.WriteAttributeString(Constants.KmlAttributeY, Constants.KmlAttributePinHotspotY);
                xtw.WriteAttributeString(Constants.KmlAttributeXUnits, Constants.KmlAttributeXUnitsFraction);
                xtw.WriteAttributeString(Constants.KmlAttributeYUnits, Constants.KmlAttributeXUnitsFraction);
                
                xtw.WriteEndElement();

                // WriteEndElement always closes the most recently opened element. The three closes
                // here end Icon, Hotspot and then IconStyle, so adding a child means keeping its
                // start and end inside this order.
                xtw.WriteEndElement();

                xtw.WriteStartElement(Constants.KmlTagLabelStyle);
                xtw.WriteElementString(Constants.KmlTagColour, labelNormalColour);
                xtw.WriteElementString(Constants.KmlTagScale, labelScale.ToString(CultureInfo.InvariantCulture));
                xtw.WriteEndElement();

                // This closes the normal Style. The LabelStyle above sits beside IconStyle inside
                // it, not within IconStyle.
                xtw.WriteEndElement();

                //------------------------------------------------------
                // highlight Style
                xtw.WriteStartElement(Constants.KmlTagStyle);
                xtw.WriteAttributeString(Constants.KmlAttributeId, Constants.KmlAttributeHighlight);

                xtw.WriteStartElement(Constants.KmlTagIconStyle);
                // The highlight enlarges the icon by a fixed 0.2, so a stored 12 gives 1.2
                // normally and about 1.4 when highlighted. This element writes scale before
                // colour, the reverse of the normal style.
                xtw.WriteElementString(Constants.KmlTagScale, (iconScale + 0.2f).ToString(CultureInfo.InvariantCulture));
                xtw.WriteElementString(Constants.KmlTagColour, highlightPinColour);

                xtw.WriteStartElement(Constants.KmlTagIcon);
                xtw.WriteElementString(Constants.KmlTagHref, iconPath);
                xtw.WriteEndElement();

                xtw.WriteStartElement(Constants.KmlTagHotspot);

                xtw.WriteAttributeString(Constants.KmlAttributeX, Constants.KmlAttributePinHotspotX);
                xtw.WriteAttributeString(Constants.KmlAttributeY, Constants.KmlAttributePinHotspotY);
                xtw.WriteAttributeString(Constants.KmlAttributeXUnits, Constants.KmlAttributeXUnitsFraction);
                xtw.WriteAttributeString(Constants.KmlAttributeYUnits, Constants.KmlAttributeXUnitsFraction);
                xtw.WriteEndElement();

                xtw.WriteEndElement();

                xtw.WriteStartElement(Constants.KmlTagLabelStyle);
                xtw.WriteElementString(Constants.KmlTagColour, labelHighlightColour);

                // highlight the label by 0.2f
                xtw.WriteElementString(Constants.KmlTagScale, (labelScale + 0.2f).ToString(CultureInfo.InvariantCulture));
                xtw.WriteEndElement();

                xtw.WriteEndElement();

                //------------------------------------------------------
                // Special 
                xtw.WriteStartElement(Constants.KmlTagStyle);
                // The special style swaps in the special colour, scale and icon path. Its label
                // keeps the normal label colour and scale, so special and ordinary pins show
                // labels the same way.
                xtw.WriteAttributeString(Constants.KmlAttributeId, Constants.KmlAttributeSpecial);

                xtw.WriteStartElement(Constants.KmlTagIconStyle);
                xtw.WriteElementString(Constants.KmlTagColour, specialNormalColour);
                xtw.WriteElementString(Constants.KmlTagScale, specialScale.ToString(CultureInfo.InvariantCulture));

                xtw.WriteStartElement(Constants.KmlTagIcon);
                xtw.WriteElementString(Constants.KmlTagHref, specialIconPath);
                xtw.WriteEndElement();

                xtw.WriteStartElement(Constants.KmlTagHotspot);
                xtw.WriteAttributeString(Constants.KmlAttributeX, Constants.KmlAttributePinHotspotX);
                xtw.WriteAttributeString(Constants.KmlAttributeY, Constants.KmlAttributePinHotspotY);
                xtw.WriteAttributeString(Constants.KmlAttributeXUnits, Constants.KmlAttributeXUnitsFraction);
                xtw.WriteAttributeString(Constants.KmlAttributeYUnits, Constants.KmlAttributeXUnitsFraction);
                xtw.WriteEndElement();

                xtw.WriteEndElement();

                xtw.WriteStartElement(Constants.KmlTagLabelStyle);
                xtw.WriteElementString(Constants.KmlTagColour, labelNormalColour);
                xtw.WriteElementString(Constants.KmlTagScale, labelScale.ToString(CultureInfo.InvariantCulture));
                xtw.WriteEndElement();

                xtw.WriteEndElement();

                //------------------------------------------------------
                // Special2 ie the highlighted special
                xtw.WriteStartElement(Constants.KmlTagStyle);
                // This is the highlighted form of the special style. It adds 0.2 to the special
                // icon scale and uses the special highlight colour with the same special icon.
                xtw.WriteAttributeString(Constants.KmlAttributeId, Constants.KmlAttributeSpecialTwo);

                xtw.WriteStartElement(Constants.KmlTagIconStyle);
                xtw.WriteElementString(Constants.KmlTagScale, (specialScale + 0.2f).ToString(CultureInfo.InvariantCulture));
                xtw.WriteElementString(Constants.KmlTagColour, specialHighlightColour);

                xtw.WriteStartElement(Constants.KmlTagIcon);
                xtw.WriteElementString(Constants.KmlTagHref, specialIconPath);
                xtw.WriteEndElement();

                xtw.WriteStartElement(Constants.KmlTagHotspot);
                xtw.WriteAttributeString(Constants.KmlAttributeX, Constants.KmlAttributePinHotspotX);
                xtw.WriteAttributeString(Constants.KmlAttributeY, Constants.KmlAttributePinHotspotY);
                xtw.WriteAttributeString(Constants.KmlAttributeXUnits, Constants.KmlAttributeXUnitsFraction);
                xtw.WriteAttributeString(Constants.KmlAttributeYUnits, Constants.KmlAttributeXUnitsFraction);
                xtw.WriteEndElement();

                xtw.WriteEndElement();

                xtw.WriteStartElement(Constants.KmlTagLabelStyle);
                // The highlighted special label takes the same colour and enlarged scale as the
                // ordinary highlight label.
                xtw.WriteElementString(Constants.KmlTagColour, labelHighlightColour);

                // highlight the label by 0.2f
                xtw.WriteElementString(Constants.KmlTagScale, (labelScale + 0.2f).ToString(CultureInfo.InvariantCulture));
                xtw.WriteEndElement();

                xtw.WriteEndElement();

                // display Line
                if (displayTheLine)
                {
                    // The line Style is written only when the registry flag is true. Otherwise the
                    // output has no Style with the line style id at all.
                    xtw.WriteStartElement(Constants.KmlTagStyle);
                    xtw.WriteAttributeString(Constants.KmlAttributeId, Constants.KmlAttributeLineStyleId);
                    xtw.WriteStartElement(Constants.KmlTagLineStyle);
                    // LineStyle and PolyStyle take the same colour string, so the line and any
                    // filled area share one colour and opacity.
                    xtw.WriteElementString(Constants.KmlTagColour, lineColourOpacity);
                    // The width is an int, so ToString without a culture still gives plain digits
                    // such as "3".
                    xtw.WriteElementString(Constants.KmlTagWidth, lineThickness.ToString());
                    xtw.WriteEndElement();

                    xtw.WriteStartElement(Constants.KmlTagPolyStyle);
                    xtw.WriteElementString(Constants.KmlTagColour, lineColourOpacity);
                    xtw.WriteEndElement();

                    xtw.WriteEndElement();
                }

                //------------------------------------------------------
                // Pin style map
                xtw.WriteStartElement(Constants.KmlTagStyleMap);
                // A KML StyleMap lets a viewer switch between styles. The "normal" key picks the
                // style shown by default and the "highlight" key the one shown when the pin is
                // highlighted.
                xtw.WriteAttributeString(Constants.KmlAttributeId, Constants.KmlAttributePinStyleMapId);

                xtw.WriteStartElement(Constants.KmlTagPair);
                xtw.WriteElementString(Constants.KmlTagKey, Constants.KmlKeyNormal);
                xtw.WriteElementString(Constants.KmlTagStyleUrl, Constants.KmlStyleUrlNormal);
                xtw.WriteEndElement();

                xtw.WriteStartElement(Constants.KmlTagPair);
                xtw.WriteElementString(Constants.KmlTagKey, Constants.KmlKeyHighlight);
                xtw.WriteElementString(Constants.KmlTagStyleUrl, Constants.KmlStyleUrlHighlight);
                xtw.WriteEndElement();

                xtw.WriteEndElement();

                //------------------------------------------------------
                // Special style map
                xtw.WriteStartElement(Constants.KmlTagStyleMap);
                // This map has the same key pair as the pin map, but points at the special and
                // highlighted-special style URLs instead.
                xtw.WriteAttributeString(Constants.KmlAttributeId, Constants.KmlAttributeSpecialStyleMapId);

                xtw.WriteStartElement(Constants.KmlTagPair);
                xtw.WriteElementString(Constants.KmlTagKey, Constants.KmlKeyNormal);
                xtw.WriteElementString(Constants.KmlTagStyleUrl, Constants.KmlStyleUrlSpecial);
                xtw.WriteEndElement();

                xtw.WriteStartElement(Constants.KmlTagPair);
                xtw.WriteElementString(Constants.KmlTagKey, Constants.KmlKeyHighlight);
                xtw.WriteElementString(Constants.KmlTagStyleUrl, Constants.KmlStyleUrlSpecialTwo);
                xtw.WriteEndElement();

                xtw.WriteEndElement();
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. The caller goes on writing the
                // document whether the styles were finished or not.
                ExceptionLog.Instance.Write("Error in createKmlStyleElement", ex);
            }
        }

        /// <summary>
        /// Builds the normal icon colour from three registry channel values. It returns the colour
        /// as a KML aabbggrr string with the alpha fixed at "ff".
        /// </summary>
        private string createNormalPinColour()
        {
            // This stays the return value if any read or conversion below throws. That yields
            // opaque white instead of a partial colour.
            string pinColourAbgr = "ffffffff";

            try
            {
                string red = string.Empty;
                string green = string.Empty;
                string blue = string.Empty;

                int pinRed = 0;
                int pinGreen = 0;
                int pinBlue = 0;

                bool result = CatRegistry.Instance.GetKmlIconColourNormalRed(ref red);
                // Convert.ToInt32 throws on an empty or non-numeric string, which drops to the
                // fallback. Only values 0 to 255 give exactly two hex digits: 256 would format as
                // "100", making the string longer.
                pinRed = Convert.ToInt32(red);

                result = CatRegistry.Instance.GetKmlIconColourNormalGreen(ref green);
                pinGreen = Convert.ToInt32(green);

                result = CatRegistry.Instance.GetKmlIconColourNormalBlue(ref blue);
                pinBlue = Convert.ToInt32(blue);

                // Red 255, green 128 and blue 64 give "ff" + "40" + "80" + "FF" = "ff4080FF". The
                // "X2" format writes two uppercase hex digits, so a channel below 16 keeps its "0".
                pinColourAbgr = string.Concat("ff", pinBlue.ToString("X2"), pinGreen.ToString("X2"), pinRed.ToString("X2"));
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error in createNormalPinColour", ex);
            }

            return pinColourAbgr;
        }

        /// <summary>
        /// Works like createNormalPinColour but reads the highlight channel values. It shares the
        /// same fallback, channel order and fixed alpha.
        /// </summary>
        private string createHighlightPinColour()
        {
            string pinColourAbgr = "ffffffff";
            try
            {
                string red = string.Empty;
                string green = string.Empty;
                string blue = string.Empty;

                int pinRed = 0;
                int pinGreen = 0;
                int pinBlue = 0;

                bool result = CatRegistry.Instance.GetKmlIconColourHighlightRed(ref red);
                pinRed = Convert.ToInt32(red);

                result = CatRegistry.Instance.GetKmlIconColourHighlightGreen(ref green);
                pinGreen = Convert.ToInt32(green);

                result = CatRegistry.Instance.GetKmlIconColourHighlightBlue(ref blue);
                pinBlue = Convert.ToInt32(blue);

                // Blue comes first and red last because KML orders colour bytes alpha, blue,
                // green, red, the reverse of the usual RGB order.
                pinColourAbgr = string.Concat("ff", pinBlue.ToString("X2"), pinGreen.ToString("X2"), pinRed.ToString("X2"));
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error in createHighlightPinColour", ex);
            }

            return pinColourAbgr;
        }

        /// <summary>
        /// Builds the colour for the normal special style from its own three registry channels. It
        /// uses the same byte order and white fallback as the pin colour methods.
        /// </summary>
        private string createSpecialNormalColour()
        {
            string pinColourAbgr = "ffffffff";

            try
            {
                string red = string.Empty;
                string green = string.Empty;
                string blue = string.Empty;

                int pinRed = 0;
                int pinGreen = 0;
                int pinBlue = 0;

                bool result = CatRegistry.Instance.GetKmlSpecialColourNormalRed(ref red);
                pinRed = Convert.ToInt32(red);

                result = CatRegistry.Instance.GetKmlSpecialColourNormalGreen(ref green);
                pinGreen = Convert.ToInt32(green);

                result = CatRegistry.Instance.GetKmlSpecialColourNormalBlue(ref blue);
                pinBlue = Convert.ToInt32(blue);

                // For example red 0, green 0 and blue 255 give "ff" + "FF" + "00" + "00" =
                // "ffFF0000", a fully opaque blue.
                pinColourAbgr = string.Concat("ff", pinBlue.ToString("X2"), pinGreen.ToString("X2"), pinRed.ToString("X2"));
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error in createsSpecialNormalColour", ex);
            }

            return pinColourAbgr;
        }
        #endregion
    }
}
