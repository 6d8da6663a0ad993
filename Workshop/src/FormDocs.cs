/*
 * Holds the content of one calibration certificate as a plain set of text fields, which are filled
 * in and read elsewhere.
 */
namespace Workshop
{
    /// <summary>
    /// Calibration certificate documents. CertificateData is one certificate's content, as
    /// CertificateDatabase stores it.
    /// </summary>
    public class FormDocs
    {
        /// <summary>
        /// Every member is a string with no initial value, so numbers and dates such as OrderDate
        /// or VehicleOdometr are kept as text with no parsing or checking, and any field not set
        /// stays null.
        /// </summary>
        public class CertificateData
        {
            public string OrderNumber { get; set; }
            public string OrderMaster { get; set; }
            public string OrderDate { get; set; }
            public string OrderResponsible { get; set; }

            public string CustomerName { get; set; }
            public string CustomerAddress { get; set; }
            public string CustomerPhone { get; set; }

            public string VehicleMark { get; set; }
            public string VehicleVin { get; set; }
            public string VehicleTyreMarking { get; set; }
            public string VehicleModel { get; set; }
            public string VehicleRegNumber { get; set; }
            public string VehicleOdometr { get; set; }

            public string TachographManufacture { get; set; }
            public string TachographSerialNumber { get; set; }
            public string TachographSkzi { get; set; }
            public string TachographModel { get; set; }
            public string TachographDateOfManufacture { get; set; }

            /// <summary>
            /// These four settings are text like everything else, so any unit or number format is
            /// up to whoever fills them in.
            /// </summary>
            public string TachographSettingsW { get; set; }
            public string TachographSettingsK { get; set; }
            public string TachographSettingsL { get; set; }
            public string TachographSettingsNextCalibr { get; set; }

            public string Inspection { get; set; }
            public string Manipulation { get; set; }

            /// <summary>
            /// SetupTable is a single string rather than rows or columns, so any table layout must
            /// be encoded in the text.
            /// </summary>
            public string SetupTable { get; set; }
            public string Note { get; set; }

            public string WorkshopStigma { get; set; }
            public string WorkshopName { get; set; }
            public string WorkshopAddress { get; set; }
            public string WorkshopPhone { get; set; }
        }
    }
}
