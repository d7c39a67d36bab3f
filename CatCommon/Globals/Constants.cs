using CatCommon.CatLoggingData;

namespace CatCommon.Globals
{
    /// <summary>
    /// Names shared by the main window, its field choice and the KML styles.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Columns whose names start with this prefix are chosen together as one field.
        /// </summary>
        public const string sDataColumns_GPIO = "GPIO";
        /// <summary>
        /// The record types of the rows that the units log for a reference or a plant number.
        /// </summary>
        public const string sDataColumns_Reference = nameof(eGpsFix.Reference);
        public const string sDataColumns_PlantNumber = nameof(eGpsFix.PlantNumber);

        public const string sDataFormRows = " Rows,";
        public const string sDataFormColumns = "Columns:";
        public const string sDataForm_ReferenceDropDownHead = "CCO_003_0000_CatDataForm";
        public const string snReferenceDropDown_Caption = "List Select";
        public const string sDataForm_AnnotationDropDownHead = "CCO_003_0010_CatDataForm";
        public const string snAnnotationDropDown_Caption = "Export";

        public const string KmlTagStyle = "Style";
        public const string KmlTagStyleMap = "StyleMap";
        public const string KmlTagIconStyle = "IconStyle";
        public const string KmlTagLabelStyle = "LabelStyle";
        public const string KmlTagLineStyle = "LineStyle";
        public const string KmlTagPolyStyle = "PolyStyle";
        public const string KmlTagColour = "color";
        public const string KmlTagScale = "scale";
        public const string KmlTagWidth = "width";
        public const string KmlTagIcon = "Icon";
        public const string KmlTagHref = "href";
        public const string KmlTagHotspot = "hotSpot";
        public const string KmlTagPair = "Pair";
        public const string KmlTagKey = "key";
        public const string KmlTagStyleUrl = "styleUrl";
        public const string KmlKeyNormal = "normal";
        public const string KmlKeyHighlight = "highlight";

        public const string KmlAttributeId = "id";
        public const string KmlAttributeX = "x";
        public const string KmlAttributeY = "y";
        public const string KmlAttributeXUnits = "xunits";
        public const string KmlAttributeYUnits = "yunits";
        public const string KmlAttributeXUnitsFraction = "fraction";
        public const string KmlAttributePinHotspotX = "0.5";
        public const string KmlAttributePinHotspotY = "0";

        /// <summary>
        /// Style ids, and the URLs by which the style maps point at them.
        /// </summary>
        public const string KmlAttributeNormal = "pinNormal";
        public const string KmlAttributeHighlight = "pinHighlight";
        public const string KmlAttributeSpecial = "specialNormal";
        public const string KmlAttributeSpecialTwo = "specialHighlight";
        public const string KmlAttributeLineStyleId = "routeLine";
        public const string KmlAttributePinStyleMapId = "pinStyleMap";
        public const string KmlAttributeSpecialStyleMapId = "specialStyleMap";
        public const string KmlStyleUrlNormal = "#" + KmlAttributeNormal;
        public const string KmlStyleUrlHighlight = "#" + KmlAttributeHighlight;
        public const string KmlStyleUrlSpecial = "#" + KmlAttributeSpecial;
        public const string KmlStyleUrlSpecialTwo = "#" + KmlAttributeSpecialTwo;
    }
}
