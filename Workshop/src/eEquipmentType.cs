/*
 * Names the equipment kinds as one-byte codes.
 */
namespace Workshop
{
  /// <summary>
  /// Values run from 0 to 8; casting a higher byte gives an unnamed value without error.
  /// </summary>
  public enum eEquipmentType : byte
  {
    eET_RESERVED = 0,
    eET_DRIVERCARD = 1,
    eET_WORKSHOPCARD = 2,
    eET_CONTROLCARD = 3,
    eET_COMPANYCARD = 4,
    eET_MANUFACTURINGCARD = 5,
    eET_VEHICLEUNIT = 6,
    eET_MOTIONSENSOR = 7,
    eET_EquipmentTypeRFU = 8,
  }
}
