/*
 * Models a vehicle registration as a nation plus a code string, and pairs that registration with a
 * card withdrawal time for previous-vehicle data. Serialize writes the numeric nation value first,
 * then the registration number's own serialized bytes.
 */
using System;
using System.Windows.Forms;
using SmartCardsCommands;
using System.IO;

namespace Workshop
{
	public class cPreviousVehicleInfo
	{
		public DateTime cardWithdrawalTime;
		public cVehicleRegistrationIdentification vehicleRegistrationIdentification = new cVehicleRegistrationIdentification();

	}
	public class cVehicleRegistrationIdentification
	{
		public TNation_Code vehicleRegistrationNation;
		public cCodeString vehicleRegistrationNumber = new cCodeString();

		public byte[] Serialize()
		{
			using (MemoryStream ms = new MemoryStream())
			{
				using (BinaryWriter bw = new BinaryWriter(ms))
				{
					bw.Write(vehicleRegistrationNation.NationNumeric);
					// Pads the stored string in place, so Serialize changes the object. For
					// example, "AB123" gains 8 trailing spaces to reach 13 characters.
					if(vehicleRegistrationNumber.String.Length<13)
						vehicleRegistrationNumber.String= vehicleRegistrationNumber.String.PadRight(13);
					bw.Write(vehicleRegistrationNumber.Serialize());
				}
				return ms.ToArray();
			}
		}
	}
}
