/*
 * Plain data holders made only of public get/set auto-properties, with no methods, constructors,
 * validation or links between the types. Values are mostly kept as strings, and a few day, block
 * and odometer fields are ints. Unset strings start as null and unset ints as 0, so readers must
 * tell "not filled" apart from a real zero. DetailedSpeedData is the only type that initialises a
 * property, a byte list.
 */
using System.Collections.Generic;

namespace Workshop
{
    /// <summary>
    /// Fields can be assigned in any order and independently. BlockNumber and RecordInBlock are
    /// bare ints, and nothing here checks them against DayNo or any other record.
    /// </summary>
    public class VUCardIWData
    {
        public int DayNo { get; set; }
        public string CardHolderSurname { get; set; }
        public string CardHolderFirstNames { get; set; }
        public string CardType { get; set; }
        public string CardIssuingMemberState { get; set; }
        public string DriverCardNumber { get; set; }
        public string CardExpiryDate { get; set; }
        public string CardInsertionDate { get; set; }
        /// <summary>
        /// Both odometer readings are ints, while PlaceDailyWorkPeriodData.VehicleOdometerValue is
        /// a string, so comparing the two needs parsing first.
        /// </summary>
        public int VehicleOdometerValueAtInsertion { get; set; }
        public string CardSlot { get; set; }
        public string CardWithdrawalTime { get; set; }
        public int VehicleOdometerValueAtWithdrawal { get; set; }
        public string PrevVehicleRegistrationNation { get; set; }
        public string PrevVehicleRegistrationNumber { get; set; }
        public string PrevCardWithdrawalTime { get; set; }
        public string ManualInputFlag { get; set; }
        /// <summary>
        /// HexData sits beside the separately stored fields, and no code here keeps the text and
        /// those fields consistent.
        /// </summary>
        public string HexData { get; set; }
        public int BlockNumber { get; set; }
        public int RecordInBlock { get; set; }
    }
    /// <summary>
    /// Every field except DayNo is text, so times and odometer values carry whatever format the
    /// filling code chose.
    /// </summary>
    public class PlaceDailyWorkPeriodData
    {
        public int DayNo { get; set; }
        public string HexData { get; set; }
        public string CardType { get; set; }
        public string CardIssuingMemberState { get; set; }
        public string DriverCardNumber { get; set; }
        public string EntryTime { get; set; }
        public string EntryTypeDailyWorkPeriod { get; set; }
        public string DailyWorkPeriodCountry { get; set; }
        public string DailyWorkPeriodRegion { get; set; }
        public string VehicleOdometerValue { get; set; }
    }
    /// <summary>
    /// Holds a day number plus two strings. An unset DayNo reads as 0, the same as a genuine day 0.
    /// </summary>
    public class SpecificConditionData1
    {
        public int DayNo { get; set; }
        public string EntryTime { get; set; }
        public string SpecificConditionType { get; set; }
    }
    /// <summary>
    /// Begin and end times are strings, so nothing enforces that the end follows the begin.
    /// </summary>
    public class FaultTachoData
    {
        public string FaultType { get; set; }
        public string FaultRecordPurpose { get; set; }
        public string FaultBeginTime { get; set; }
        public string FaultEndTime { get; set; }
        public string CardNumberDriverSlotBegin { get; set; }
        public string CardNumberCoDriverSlotBegin { get; set; }
        public string CardNumberDriverSlotEnd { get; set; }
        public string CardNumberCoDriverSlotEnd { get; set; }
    }
    public class EventTachoData
    {
        public string EventType { get; set; }
        public string EventRecordPurpose { get; set; }
        public string EventBeginTime { get; set; }
        public string EventEndTime { get; set; }
        public string CardNumberDriverSlotBegin1 { get; set; }
        public string CardNumberCoDriverSlotBegin1 { get; set; }
        public string CardNumberDriverSlotEnd1 { get; set; }
        public string CardNumberCoDriverSlotEnd1 { get; set; }
        public string SimilarEventsNumber { get; set; }
    }
    /// <summary>
    /// Same Description/Value shape as VUIdentificationField and SensorPairedField. They are still
    /// distinct types, so moving values between them needs copying.
    /// </summary>
    public class OverSpeedingControlData
    {
        public string Description { get; set; }
        public string Value { get; set; }
    }
    /// <summary>
    /// MaxSpeedValue and AverageSpeedValue are strings, so any numeric check between them requires
    /// parsing.
    /// </summary>
    public class OverSpeedingEventData
    {
        public string EventType1 { get; set; }
        public string EventRecordPurpose1 { get; set; }
        public string EventBeginTime1 { get; set; }
        public string EventEndTime1 { get; set; }
        public string MaxSpeedValue { get; set; }
        public string AverageSpeedValue { get; set; }
        public string CardNumberDriverSlotBegin11 { get; set; }
        public string SimilarEventsNumber1 { get; set; }
    }
    public class TimeAdjustmentData
    {
        public string OldTimeValue { get; set; }
        public string NewTimeValue { get; set; }
        public string WorkshopName { get; set; }
        public string WorkshopAddress { get; set; }
        public string WorkshopCardNumber { get; set; }
    }
    public class DetailedSpeedData
    {
        public string SpeedBlockBeginDate { get; set; }
        /// <summary>
        /// Starts as an empty list so callers can Add at once. The public setter can still replace
        /// it, including with null.
        /// </summary>
        public List<byte> SpeedValues { get; set; } = new List<byte>();
        /// <summary>
        /// Stored separately and not computed from SpeedValues.Count, so whoever fills the list
        /// must set this to match.
        /// </summary>
        public string SpeedsPerSecond { get; set; }
    }
    public class VUIdentificationField
    {
        public string Description { get; set; }
        public string Value { get; set; }
    }
    public class SensorPairedField
    {
        public string Description { get; set; }
        public string Value { get; set; }
    }
    /// <summary>
    /// Old and new odometer and time values are independent strings, with no check that they differ
    /// or are ordered.
    /// </summary>
    public class CalibrationData
    {
        public string CalibrationPurpose { get; set; }
        public string WorkshopName { get; set; }
        public string WorkshopAddress { get; set; }
        public string WorkshopCardNumber { get; set; }
        public string WorkshopCardExpiryDate { get; set; }
        public string VehicleIdentificationNumber { get; set; }
        public string VehicleRegistrationNation { get; set; }
        public string VehicleRegistrationNumber { get; set; }
        public string WVehicleCharacteristicConstant { get; set; }
        public string KConstantOfRecordingEquipment { get; set; }
        public string ITyreCircumference { get; set; }
        public string TyreSize { get; set; }
        public string AuthorisedSpeed { get; set; }
        public string OldOdometerValue { get; set; }
        public string NewOdometerValue { get; set; }
        public string OldTimeValue { get; set; }
        public string NewTimeValue { get; set; }
        public string NextCalibrationDate { get; set; }
    }
}
