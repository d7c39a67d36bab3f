using CatCommon.CatLoggingData;
using CatCommon.Globals;

namespace CatCommon.CommonData
{
    /// <summary>
    /// Texts and formats shared by the grid and its exports.
    /// </summary>
    public static class CommonData
    {
        /// <summary>
        /// First line of every CSV export: Excel's separator line, formatted with the list
        /// separator that the rows use.
        /// </summary>
        public const string mszGConfig = "sep={0}";
        /// <summary>
        /// Progress of an export: row {0} of {1}.
        /// </summary>
        public const string mszRowLineNo = "Row {0} of {1}";
        public const string mszSpace = " ";
        /// <summary>
        /// Extension of the intermediate CSV from which an Excel file is made.
        /// </summary>
        public const string mszDataExt = ".txt";
        public const string mszXlsExt = ".xls";

        /// <summary>
        /// The record types (eGpsFix names) that the KML export writes.
        /// </summary>
        public const string mszModeNormal = nameof(eGpsFix.Normal);
        public const string mszModeMPT = nameof(eGpsFix.MPT);
        public const string mszModeBoot = nameof(eGpsFix.Boot);
        public const string mszModeAUG = nameof(eGpsFix.AUG);
        public const string mszModeBinary = nameof(eGpsFix.Binary);
        public const string mszModeAugBin = nameof(eGpsFix.AugBin);
        public const string mszModeBootBin = nameof(eGpsFix.BootBin);
        public const string mszModeAugTN = nameof(eGpsFix.AugTN);

        /// <summary>
        /// The choices of the KML special field: which rows are marker rows.
        /// </summary>
        public const string mszGearMarkerTypesNames = "GEAR Marker";
        public const string mszDevMarkerTypesNames = "Development Marker";
        public const string mszCustomMarkerTypesNames = "Custom Marker";

        /// <summary>
        /// Language tags of the five marker names that a development marker row can show.
        /// </summary>
        public const string mszGearMarkerStart = "KML_GEAR_MARKER_START";
        public const string mszDevStartAlive = "KML_DEV_START_ALIVE";
        public const string mszGearMarkerSafe = "KML_GEAR_MARKER_SAFE";
        public const string mszDevDetection = "KML_DEV_DETECTION";
        public const string mszGearMarkerRecovery = "KML_GEAR_MARKER_RECOVERY";

        /// <summary>
        /// The device message of a custom marker row that is drawn as a marker.
        /// </summary>
        public const string mszFligtMsg = "Flight";

        /// <summary>
        /// The KML label format that names each placemark by its date and time; any other format
        /// numbers the placemarks.
        /// </summary>
        public const string mszCustomLabelData = "Date Time";
        public const string mszNumberLabelData = "Number";
    }

    /// <summary>
    /// Element names and values of the KML export. The position of each row is written as a
    /// LookAt (latitude, longitude, altitude) and as the Point whose coordinates a map places.
    /// </summary>
    public static class KmlData
    {
        public const string mszkml = "kml";
        public const string mszXmlns = "http://www.opengis.net/kml/2.2";
        public const string mszGx = "http://www.google.com/kml/ext/2.2";
        public const string mszDocument = "Document";
        public const string mszFolder = "Folder";
        public const string mszname = "name";
        public const string mszPlaceMark = "Placemark";
        public const string mszDate = "date";
        public const string mszTime = "time";
        public const string mszWayPoint = "waypoint";
        public const string mszDescription = "description";
        public const string mszPoint = "LookAt";
        public const string mszLatitude = "latitude";
        public const string mszLongitude = "longitude";
        public const string mszAltitude = "altitude";
        public const string mszRelative = "relative";
        public const string mszClampToGround = "clampToGround";
        public const string mszTemperature = "temperature";
        public const string mszTmpValue = "0";
        public const string mszSpeed = "speed";
        public const string mszAltitudeMode = "altitudeMode";
        public const string mszRelativeToGround = "relativeToGround";
        public const string mszSchemaData = "Point";
        public const string mszCoordinates = "coordinates";
        public const string mszCoordSeparator = ",";
        public const string mszStyleURL = "styleUrl";
        /// <summary>
        /// Marker rows are drawn with the special pin, data log rows with the ordinary pin.
        /// </summary>
        public const string mszTrackNormalStyle = "#" + Constants.KmlAttributeSpecialStyleMapId;
        public const string mszTrackHidenStyle = "#" + Constants.KmlAttributePinStyleMapId;
        public const string mszRouteLine = "Route";
        public const string mszRoutenNormalStyleName = "#" + Constants.KmlAttributeLineStyleId;
        public const string mszLineString = "LineString";
        public const string mszNoDrawExtrude = "extrude";
        public const string mszZero = "0";
    }
}
