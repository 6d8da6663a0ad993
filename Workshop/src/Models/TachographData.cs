/*
 * Holds the in-memory result of parsing a tachograph download file: one root object with vehicle
 * and driver records plus event and violation lists. Nested objects, lists and strings start
 * non-null, so parsers can assign fields directly, while dates start at DateTime.MinValue until
 * set.
 */
using System;
using System.Collections.Generic;

namespace Workshop.Models
{
    public class TachographData
    {
        /// <summary>
        /// Zero means no version was found; the enhanced parser treats zero together with an empty
        /// VIN as a failed first pass.
        /// </summary>
        public int Version { get; set; }
        public VehicleData Vehicle { get; set; } = new VehicleData();
        public DriverData Driver { get; set; } = new DriverData();
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime FileCreationTime { get; set; }
        public DateTime CardWithdrawalTime { get; set; } // Время изъятия карты
        public List<EventData> Events { get; set; } = new List<EventData>();
        public List<ViolationData> Violations { get; set; } = new List<ViolationData>();
    }

    public class VehicleData
    {
        public string VIN { get; set; } = string.Empty;
        public string RegistrationNumber { get; set; } = string.Empty;
        /// <summary>
        /// Stays at DateTime.MinValue until set; the heuristic parser relies on that value to keep
        /// only the first timestamp it meets.
        /// </summary>
        public DateTime FirstUseDate { get; set; }
    }

    public class DriverData
    {
        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
        public string CardNumber { get; set; } = string.Empty;
    }

    public class EventData
    {
        public string Type { get; set; } = string.Empty;
        public DateTime Time { get; set; }
        public string Description { get; set; } = string.Empty;
    }

    public class ViolationData
    {
        public string Type { get; set; } = string.Empty;
        public DateTime Time { get; set; }
        public string Description { get; set; } = string.Empty;
    }
}
