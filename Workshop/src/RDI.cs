/*
 * Defines 16-bit identifier values as named constants in one static class, with no logic of its
 * own. The values are all distinct, but they are not sorted: most sit in the 0xF1xx and 0xF9xx
 * ranges, and a run from 0xFD01 to 0xFD0C closes the list.
 */
namespace Workshop
{
  public static class RDI
  {
    /// <summary>
    /// These are const, so the compiler copies each value into any assembly that uses it; changing
    /// a value means rebuilding those assemblies too.
    /// </summary>
    public const ushort RDI_SSID = 0xF18A;
    public const ushort RDI_ECUMD = 0xF18B;
    public const ushort RDI_ECUSN = 0xF18C;
    public const ushort RDI_SSECUHWN = 0xF192;
    public const ushort RDI_SSECUHWVN = 0xF193;
    public const ushort RDI_SSECUSWN = 0xF194;
    public const ushort RDI_SSECUSWVN = 0xF195;
    public const ushort RDI_TD = 0xF90B;
    public const ushort RDI_HRTVD = 0xF912;
    public const ushort RDI_KF = 0xF918;
    public const ushort RDI_LF = 0xF91C;
    public const ushort RDI_WVCF = 0xF91D;
    public const ushort RDI_TS = 0xF921;
    public const ushort RDI_NCD = 0xF922;
    public const ushort RDI_SA = 0xF92C;
    public const ushort RDI_RMS = 0xF97D;
    public const ushort RDI_VRN = 0xF97E;
    /// <summary>
    /// This value is lower than the ones above it, so code must not assume the list runs in
    /// ascending order.
    /// </summary>
    public const ushort RDI_VIN = 0xF190;
    public const ushort RDI_D1I = 0xF916;
    public const ushort RDI_D2I = 0xF917;
    public const ushort RDI_PLOTM = 0xF90F;
    public const ushort RDI_TRROTM = 0xF920;
    public const ushort RDI_PPROOS = 0xF91E;
    public const ushort RDI_CRSCOCESN = 0xF19A;
    /// <summary>
    /// From here on, each value is one higher than the one before, ending at 0xFD0C.
    /// </summary>
    public const ushort RDI_CAN1_EFAS = 0xFD01;
    public const ushort RDI_CAN2_EFAS = 0xFD02;
    public const ushort RDI_VRFYDT = 0xFD03;
    public const ushort RDI_CountImpulses = 0xFD04;
    public const ushort RDI_Settings_B6 = 0xFD05;
    public const ushort RDI_Settings_B7 = 0xFD06;
    public const ushort RDI_Settings_D6 = 0xFD07;
    public const ushort RDI_CAN1_AE = 0xFD08;
    public const ushort RDI_CAN2_AE = 0xFD09;
    public const ushort RDI_VUAPPROVALNUMBER = 0xFD0A;
    public const ushort RDI_PTO = 0xFD0B;
    public const ushort RDI_CAN_VIN = 0xFD0C;
  }
}
