/*
 * Holds the full card number: a card type byte, an issuing member state byte and a 16-byte ASCII
 * number. DeSerialize reads 18 bytes in that order. Serialize writes the same fields, but the
 * number takes as many bytes as the string has.
 */
using System;
using System.Windows.Forms;
using SmartCardsCommands;
using System.IO;

namespace Workshop
{
	public class cFullCardNumber
	{
		public eEquipmentType cardType;
		public Byte CardIssuingMemberState;
		public string cardNumber;


		public byte[] Serialize()
		{
			using (MemoryStream ms = new MemoryStream())
			{
				using (BinaryWriter bw = new BinaryWriter(ms))
				{
					bw.Write((byte)cardType);
					bw.Write(CardIssuingMemberState);
					// Writes no length prefix or padding, so the output is 2 + cardNumber.Length
					// bytes, and a null cardNumber is not checked here.
					bw.Write(System.Text.Encoding.ASCII.GetBytes(cardNumber));
				}
				return ms.ToArray();
			}
		}

		public void DeSerialize(byte[] Data)
		{
			using (MemoryStream ms = new MemoryStream(Data))
			{
				using (BinaryReader br = new BinaryReader(ms))
				{
					cardType = (eEquipmentType)br.ReadByte();
					CardIssuingMemberState = br.ReadByte();
					cardNumber = new string(System.Text.Encoding.ASCII.GetChars(br.ReadBytes(16)));
				}
			}
		}
	}
}
