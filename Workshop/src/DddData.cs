/*
 * Declares plain data containers for file layouts, raw record blocks and many label/value string
 * pairs. Apart from STLVParser, every class is only a set of auto-properties with no validation,
 * so keeping related fields consistent is up to whatever code fills them. Most classes hold their
 * values as strings, so numbers and times arrive as already formatted text. RecordDefinition,
 * FileEntry, TachographFileItem, TachographRecord, DateParseResult and DayInformationData also
 * carry typed integers, byte arrays or DateTime values.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO.Ports;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Management;

using System.Windows.Forms.DataVisualization.Charting;



namespace Workshop
{
    /// <summary>
    /// Gives the expected shape of one record kind; nothing checks that RecordLength or
    /// DefaultNoOfRecords is positive, so zero or negative counts pass through unchanged.
    /// </summary>
    public class RecordDefinition
    {
        public string Name { get; set; }
        public int RecordLength { get; set; }
        public int DefaultNoOfRecords { get; set; }
        public bool Optional { get; set; }
    }

    /// <summary>
    /// Length and Data are set independently, so nothing keeps Length equal to Data.Length, and
    /// Position, RecordCount, RecordSize and BlockStartPosition are likewise unchecked against each
    /// other or against the buffer.
    /// </summary>
    public class FileEntry
    {
        public string FileID { get; set; }
        public string Name { get; set; }
        public string FileType { get; set; }
        public int Length { get; set; }
        public byte[] Data { get; set; }
        public int Position { get; set; }
        public string Description { get; set; }
        public int Occurrence { get; set; }
        public int RecordCount { get; set; }
        public int RecordSize { get; set; }
        public int BlockStartPosition { get; set; }
    }

    /// <summary>
    /// Holds one description string with its value string; the same two-property shape repeats in
    /// ICField, AppIdField and the other Description/Value classes below, so code that handles one
    /// of them can handle the rest the same way.
    /// </summary>
    public class ICCField
    {
        public string Description { get; set; }
        public string Value { get; set; }
    }

    public class ICField
    {
        public string Description { get; set; }
        public string Value { get; set; }
    }

    public class AppIdField
    {
        public string Description { get; set; }
        public string Value { get; set; }
    }

    public class IdentificationField
    {
        public string Description { get; set; }
        public string Value { get; set; }
    }

    public class CardDownloadField
    {
        public string Description { get; set; }
        public string Value { get; set; }
    }

    public class DrivingLicenceField
    {
        public string Description { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Every time here is a string, so sorting events by EventBeginTime compares text unless the
    /// caller parses it back into a date first.
    /// </summary>
    public class EventData
    {
        public string EventType { get; set; }
        public string EventBeginTime { get; set; }
        public string EventEndTime { get; set; }
        public string VehicleRegistrationNation { get; set; }
        public string VehicleRegistrationNumber { get; set; }
    }

    /// <summary>
    /// Mirrors EventData field for field, differing only in property names.
    /// </summary>
    public class FaultData
    {
        public string FaultType { get; set; }
        public string FaultBeginTime { get; set; }
        public string FaultEndTime { get; set; }
        public string faultVehicleRegistrationNation { get; set; }
        public string faultVehicleRegistrationNumber { get; set; }
    }

    public class DriverActivityData
    {
        public string ActivityRecordDate { get; set; }
        public string ActivityDailyPresenceCounter { get; set; }
        public string ActivityDayDistance { get; set; }
    }

    public class ActivityChangeData
    {
        public string Slot { get; set; }
        public string DrivingStatus { get; set; }
        public string CardStatus { get; set; }
        public string Activity { get; set; }
        public string ChangeTime { get; set; }
    }

    /// <summary>
    /// Odometer values are strings, so a distance needs both ends parsed first; for example "1500"
    /// and "1620" give 120 only after conversion to numbers.
    /// </summary>
    public class VehicleUsedData
    {
        public string VehicleOdometerBegin { get; set; }
        public string VehicleOdometerEnd { get; set; }
        public string VehicleFirstUsed { get; set; }
        public string VehicleLastUsed { get; set; }
        public string VehicleRegistrationNation1 { get; set; }
        public string VehicleRegistrationNumber1 { get; set; }
        public string VuDataBlockCounter { get; set; }

    }



    public class PlaceData
    {
        public string EntryTime { get; set; }
        public string EntryTypeDailyWorkPeriod { get; set; }
        public string DailyWorkPeriodCountry { get; set; }
        public string DailyWorkPeriodRegion { get; set; }
        public string VehicleOdometerValue { get; set; }
    }
    public class CurrentUsageField
    {
        public string Description { get; set; }
        public string Value { get; set; }
    }

    public class ControlActivityField
    {
        public string Description { get; set; }
        public string Value { get; set; }
    }

    public class SpecificConditionData
    {
        public string EntryTime1 { get; set; }
        public string SpecificConditionType { get; set; }
    }


    /// <summary>
    /// Groups one candidate date with its Order text, a Timestamp and a Score; Timestamp is a uint,
    /// so it holds 0 to 4294967295 and cannot be negative, while Score is a plain int with no range
    /// set here.
    /// </summary>
    public class DateParseResult
    {
        public DateTime Date { get; set; }
        public string Order { get; set; }
        public uint Timestamp { get; set; }
        public int Score { get; set; }
    }
    public class STLVParser
    {
        public object ParseSTLV(byte[] data, ref int position) { return new object(); }
    }

    /// <summary>
    /// TotalSize is not derived from NoOfRecords and RecordLength; for 5 records of 24 bytes it
    /// reads 120 only if the filling code stores that product.
    /// </summary>
    public class TachographFileItem
    {
        public string FileNo { get; set; }
        public string Name { get; set; }
        public int Occurrence { get; set; }
        public int BlockOccurrence { get; set; }
        public int NoOfRecords { get; set; }
        public int RecordLength { get; set; }
        public int TotalSize { get; set; }
        public int Position { get; set; }
        public byte[] Data { get; set; }
        public string Description { get; set; }
        public string Status { get; set; }
    }

    public class TachographFileStructure
    {
        public string FileNo { get; set; }
        /// <summary>
        /// Records starts as an empty list, so a newly built structure can be enumerated or
        /// appended to without a null check, though the setter still allows replacing it with null.
        /// </summary>
        public List<TachographRecord> Records { get; set; } = new List<TachographRecord>();
    }

    public class TachographRecord
    {
        public string Name { get; set; }
        public int Occurrence { get; set; }
        public int NoOfRecords { get; set; }
        public int RecordLength { get; set; }
        public byte[] Data { get; set; }
        public int Position { get; set; }
    }

    public class VehicleIdentificationField
    {
        public string Description { get; set; }
        public string Value { get; set; }
    }

    public class CurrentDateTimeField
    {
        public string Description { get; set; }
        public string Value { get; set; }
    }

    public class DownloadablePeriodField
    {
        public string Description { get; set; }
        public string Value { get; set; }
    }

    public class InsertedCardTypeField
    {
        public string Description { get; set; }
        public string Value { get; set; }
    }

    public class DownloadActivityField
    {
        public string Description { get; set; }
        public string Value { get; set; }
    }

    public class CompanyLocksDataField
    {

        public string colLockInTime { get; set; }
        public string colLockOutTime { get; set; }
        public string colCompanyName { get; set; }
        public string colCompanyAddress { get; set; }
        public string colCardType { get; set; }
        public string colCardIssuingMemberState { get; set; }
        public string colDriverCardNumber { get; set; }
    }

    /// <summary>
    /// Like CompanyLocksDataField, every control and download period time here is kept as
    /// preformatted text.
    /// </summary>
    public class ControlActivityDataField
    {
        public string colControlType { get; set; }
        public string colControlTime { get; set; }
        public string colCardType1 { get; set; }
        public string colCardIssuingMemberState1 { get; set; }
        public string colDriverCardNumber1 { get; set; }
        public string colDownloadPeriodBeginTime { get; set; }
        public string colDownloadPeriodEndTime { get; set; }
    }

    /// <summary>
    /// Unlike most classes here, TimeReal is a DateTime and OdometerValueMidnight an int, so days
    /// can be compared and odometer readings subtracted directly, while HexData keeps its content
    /// as text.
    /// </summary>
    public class DayInformationData
    {
        public int DayNo { get; set; }
        public DateTime TimeReal { get; set; }
        public int OdometerValueMidnight { get; set; }
        public string HexData { get; set; }
    }

}
