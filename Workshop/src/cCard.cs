/*
 * Wraps a card reader session that authenticates and reads a tachograph-style card. The
 * constructor creates a reader and stores it in the static CardReader field, and every file
 * object's Read goes through that field. ReadForAuth connects, asks the user for a PIN, verifies
 * it, reads the card number, then reads the two certificates and the key identifiers. For workshop
 * cards it goes on to read the application identification, identification and vehicles-used files,
 * in that order. Results pass back as uint codes: 0 means success for connect, 0x9000 for card
 * commands. Each file keeps its raw bytes in Data and parses them in DeSerialize after a
 * successful read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SmartCardsCommands;
using Workshop;
using System.IO;
namespace Workshop
{
	public class cCard
	{
		/// <summary>
		/// Static so the nested file classes can reach the reader without a cCard reference. Each
		/// new cCard replaces it, so file reads go to the reader of the most recently created
		/// cCard.
		/// </summary>
		public static cCardReader CardReader;
		public cLog Log;
		/// <summary>
		/// Kept so the finalizer can tell whether the shared field still holds this instance's
		/// reader.
		/// </summary>
		private cCardReader OwnCardReader;

		/// <summary>
		/// The finalizer runs on the GC thread at an unknown time and disconnects the shared
		/// reader only while it is still the one this cCard created, not one a newer cCard uses.
		/// </summary>
		~cCard()
		{
			if (CardReader == OwnCardReader)
				CardReader.Disconnect();
		}
		public cCard(string cardReader)
		{
			// One reader object is stored in both fields, which is what the finalizer's reference
			// comparison relies on.
			CardReader = OwnCardReader = new cCardReader(cardReader);
		}

		/// <summary>
		/// Returns the first failure it meets: connect's nonzero code, 0xff for a PIN shorter than
		/// 8 bytes, or the first status other than 0x9000. If everything succeeds it returns the
		/// status of the last read performed.
		/// </summary>
		public uint ReadForAuth()
		{
			uint rv = Connect();
			if (rv != 0)
				return rv;

			FormInputPIN PIN_Form = new FormInputPIN();
			// ShowDialog blocks until the form closes, so GetPIN runs only after the user has
			// finished entering the PIN.
			PIN_Form.ShowDialog();

			byte[] PIN = PIN_Form.GetPIN();
			PIN_Form.Dispose();
			// A PIN under 8 bytes never reaches the card. The method returns 0xff, which does not
			// match any 0x9000-style status word.
			if (PIN.Length < 8)
				return 0xff;

			rv = VerifyPIN(PIN);
			if (rv != 0x9000)
			{
				// Shows the low nibble of the status's low byte as the remaining tries. For
				// example, 0x63C2 truncated to a byte is 0xC2, and 0xC2 & 0x0F gives 2.
				MessageBox.Show("PIN код не верен!!! Осталось попыток: " + ((byte)rv & 0x0f).ToString());
				return rv;
			}

			// The card number must be read first, because its cardType decides below whether the
			// workshop files are read.
			rv = GetFullCardNumber();
			if (rv != 0x9000)
				return rv;

			rv = Files.EF_CA_Certificate_GOST_C208.Read();
			if (rv != 0x9000)
				return rv;

			rv = Files.EF_Card_Certificate_GOST_C200.Read();
			if (rv != 0x9000)
				return rv;

			rv = Files.EF_Key_Identificators_C201.Read();
			if (rv != 0x9000)
				return rv;

			// The 0501 read must come before 0505, because Vehicles_Used sizes its buffer and its
			// parse loop from the noOfCardVehicleRecords value parsed here.
			if (Files.FullCardNumber.cardType == eEquipmentType.eET_WORKSHOPCARD)
			{
				// The first failed read of these files ends the reading with its status.
				rv = Files.WorkshopFiles.EF_ApplicationIdentification_Data_0501.Read();
				if (rv != 0x9000)
					return rv;
				rv = Files.WorkshopFiles.EF_Ident_Data_0520.Read();
				if (rv != 0x9000)
					return rv;
				rv = Files.WorkshopFiles.EF_Vehicles_Used_0505.Read();
			}

			// For a non-workshop card, rv here is the key-identifier status, which has already
			// been checked to be 0x9000.
			return rv;
		}

		public uint Connect()
		{
			return CardReader.Connect();
		}
		public uint Disconnect()
		{
			return CardReader.Disconnect();
		}


		public uint VerifyPIN(byte[] PIN)
		{
			return CardReader.VerifyPIN(PIN);
		}
		public uint VerifyCert(byte[] Cert)
		{
			return CardReader.VerifyCert(Cert);
		}


		public uint GetFullCardNumber()
		{
			byte[] DataNumber = new byte[16];
			uint rv = CardReader.GetFullCardNumber(ref DataNumber);
			if (rv != 0x9000)
				return rv;

			// FullCardNumber is filled only after a 0x9000 status, so a failed read leaves the
			// previous card's number in place.
			Files.FullCardNumber.DeSerialize(DataNumber);
			cLog.ToFile(true, true, true, "Rx " + DateTime.Now.ToString("hh:mm:ss:fff") + " Прочитали номер Карты: " + Files.FullCardNumber.cardNumber);
			return rv;
		}

		public uint MseSet(byte[] NKM_ID_Key)
		{
			uint rv = CardReader.MseSet(NKM_ID_Key);
			// Retries once and returns the status of the second attempt.
			if (rv != 0x9000) rv = CardReader.MseSet(NKM_ID_Key);
			return rv;
		}

		public uint MutualAuth(byte[] S_RND_CS)
		{
			return CardReader.MutualAuth(S_RND_CS);
		}
		public uint GetCHALLENGE(ref byte[] Data)
		{
			return CardReader.GetCHALLENGE(ref Data);
		}
		public uint GetResponse(byte P3, ref byte[] Data)
		{
			return CardReader.GetResponse(P3, ref Data);
		}
		/// <summary>
		/// Created together with the cCard, so parsed values from one ReadForAuth remain until a
		/// later read overwrites them.
		/// </summary>
		public cFiles Files = new cFiles();
		#region === cFiles  ===
		public class cFiles
		{
			public cFiles()
			{
				// The last argument is the initial Data length for key identifiers (16 bytes). The
				// certificates pass a certificate type (1 and 0) instead, and their buffer is
				// sized at read time.
				EF_Key_Identificators_C201 = new cKey_Identificators_C201("Key_Identificators", 0xC201, eParentDF.DF, 16);
				EF_Card_Certificate_GOST_C200 = new cCard_Certificate_GOST("Card_Certificate_GOST", 0xC200, eParentDF.DF, 1);
				EF_CA_Certificate_GOST_C208 = new cCard_Certificate_GOST("CA_Certificate_GOST", 0xC208, eParentDF.DF, 0);
			}
			public cKey_Identificators_C201 EF_Key_Identificators_C201;
			public cCard_Certificate_GOST EF_Card_Certificate_GOST_C200, EF_CA_Certificate_GOST_C208;
			public cWorkshopFiles WorkshopFiles = new cWorkshopFiles();
			public cControlFiles ControlFiles = new cControlFiles();
			public cFullCardNumber FullCardNumber = new cFullCardNumber();

			public class cKey_Identificators_C201 : cFile
			{
				public cKey_Identificators_C201(string Name, ushort Id, eParentDF ParentDF, ushort Len) : base(Name, Id, ParentDF, Len) { }

				public byte[] CA_Key_Identifier = new byte[16];

				public override void DeSerialize()
				{
					using (MemoryStream ms = new MemoryStream(this.Data))
					{
						using (BinaryReader br = new BinaryReader(ms))
						{
							// ReadBytes returns fewer than 16 bytes if Data is shorter, so the
							// array length follows the data actually read.
							this.CA_Key_Identifier = br.ReadBytes(16);
						}
					}
				}
			}
			public class cCard_Certificate_GOST : cFile
			{
				/// <summary>
				/// Type goes to cT_Certificate_GOST. The base length defaults to 0, leaving Data
				/// empty until Read resizes it.
				/// </summary>
				public cCard_Certificate_GOST(string Name, ushort Id, eParentDF ParentDF, byte Type) : base(Name, Id, ParentDF)
				{
					this.Certificate_GOST = new cT_Certificate_GOST(Type);
				}

				public cT_Certificate_GOST Certificate_GOST;

				/// <summary>
				/// Reads in two passes. The first pass fetches only 4 bytes. If those start with
				/// 0x30 0x82 (an ASN.1 DER SEQUENCE with a two-byte length), the buffer grows to
				/// that length plus the 4 header bytes. For example, 30 82 01 2C gives 1*256 + 44 +
				/// 4 = 304 bytes. Otherwise Data stays at 4 bytes.
				/// </summary>
				public override uint Read()
				{
					uint rv = 0xff;
					Array.Resize(ref this.Data, 4);

					rv = cCard.CardReader.ReadFile(this.Id, this.ParentDF, ref this.Data);
					if (rv != 0x9000)
						return rv;

					if (this.Data[0] == 0x30 && this.Data[1] == 0x82)
					{
						Array.Resize(ref this.Data, this.Data[2] * 256 + this.Data[3] + 4);
					}
					// base.Read reads the file again from offset 0 into the resized buffer. The EF
					// is already cached as selected, so no select is sent. It retries once and
					// then parses.
					return base.Read();
				}
				public override void DeSerialize()
				{
					this.Certificate_GOST.DeSerialize(this.Data);
				}
			}

			public class cWorkshopFiles
			{
				/// <summary>
				/// Gives lengths 11 and 211. Vehicles_Used gets no length but receives this
				/// container, so it can see 0501's record count when it reads.
				/// </summary>
				public cWorkshopFiles()
				{
					EF_ApplicationIdentification_Data_0501 = new cApplication_Identification("Application_Identification", 0x0501, eParentDF.DF, 11);
					EF_Ident_Data_0520 = new cIdentification("Identification", 0x0520, eParentDF.DF, 211);
					EF_Vehicles_Used_0505 = new cVehicles_Used_0505("Vehicles_Used", 0x0505, eParentDF.DF, this);
				}

				public cApplication_Identification EF_ApplicationIdentification_Data_0501;
				public cIdentification EF_Ident_Data_0520;
				public cVehicles_Used_0505 EF_Vehicles_Used_0505;

				public class cApplication_Identification : cFile
				{
					public cApplication_Identification(string Name, ushort Id, eParentDF ParentDF, ushort Len) : base(Name, Id, ParentDF, Len) { }

					public eEquipmentType typeOfTachographCardId;
					public byte noOfEventsPerType;
					public byte noOfFaultsPerType;
					public ushort activityStructureLength;
					public ushort noOfCardVehicleRecords;
					public byte noOfCardPlaceRecords;

					public byte[] cardStructureVersion = new byte[2];

					/// <summary>
					/// Parses 1 + 2 + 1 + 1 + 2 + 2 + 1 = 10 bytes of the 11-byte buffer.
					/// BinaryReader reads each UInt16 little-endian, and the value is passed
					/// through Tools.Rev16 before it is stored.
					/// </summary>
					public override void DeSerialize()
					{
						using (MemoryStream ms = new MemoryStream(this.Data))
						{
							using (BinaryReader br = new BinaryReader(ms))
							{
								this.typeOfTachographCardId = (eEquipmentType)br.ReadByte();
								this.cardStructureVersion = br.ReadBytes(2);
								this.noOfEventsPerType = br.ReadByte();
								this.noOfFaultsPerType = br.ReadByte();
								this.activityStructureLength = Tools.Rev16(br.ReadUInt16());
								this.noOfCardVehicleRecords = Tools.Rev16(br.ReadUInt16());
								this.noOfCardPlaceRecords = br.ReadByte();
							}
						}
					}
				}
				public class cIdentification : cFile
				{
					public cIdentification(string Name, ushort Id, eParentDF ParentDF, ushort Len) : base(Name, Id, ParentDF, Len) { }

					//CardIdentification
					public cCardIdentification CardIdentification = new cCardIdentification();
					public class cCardIdentification
					{
						//cardIssuingMemberState
						public byte CardIssuingMemberState;
						public string cardNumber;
						public cCodeString cardIssuingAuthorityName = new cCodeString();
						public DateTime cardIssueDate;
						public DateTime cardValidityBegin;
						public DateTime cardExpiryDate;
					}

					public cWorkshopCardHolderIdentification WorkshopCardHolderIdentification = new cWorkshopCardHolderIdentification();
					public class cWorkshopCardHolderIdentification
					{
						public cCodeString workshopName = new cCodeString();
						public cCodeString workshopAddress = new cCodeString();
						public cCodeString holderSurname = new cCodeString();
						public cCodeString holderFirstNames = new cCodeString();
						public byte[] cardHolderPreferredLanguage = new byte[2];
					}

					/// <summary>
					/// The layout is 1 + 16 + 36 + 3×4 + 4×36 + 2 = 211 bytes, matching the buffer
					/// length set in cWorkshopFiles.
					/// </summary>
					public override void DeSerialize()
					{
						using (MemoryStream ms = new MemoryStream(this.Data))
						{
							using (BinaryReader br = new BinaryReader(ms))
							{
								this.CardIdentification.CardIssuingMemberState = br.ReadByte();
								// Converts 16 raw bytes to a string through ASCII, keeping any
								// padding characters as they are.
								this.CardIdentification.cardNumber = new string(System.Text.Encoding.ASCII.GetChars(br.ReadBytes(16)));
								this.CardIdentification.cardIssuingAuthorityName.DeSerialize(br.ReadBytes(36));
								// Each date is a 32-bit value read little-endian, passed through
								// Tools.Rev32, then converted by Tools.UNIXToDateTime.
								this.CardIdentification.cardIssueDate = Tools.UNIXToDateTime(Tools.Rev32(br.ReadUInt32()));
								this.CardIdentification.cardValidityBegin = Tools.UNIXToDateTime(Tools.Rev32(br.ReadUInt32()));
								this.CardIdentification.cardExpiryDate = Tools.UNIXToDateTime(Tools.Rev32(br.ReadUInt32()));

								this.WorkshopCardHolderIdentification.workshopName.DeSerialize(br.ReadBytes(36));
								this.WorkshopCardHolderIdentification.workshopAddress.DeSerialize(br.ReadBytes(36));
								this.WorkshopCardHolderIdentification.holderSurname.DeSerialize(br.ReadBytes(36));
								this.WorkshopCardHolderIdentification.holderFirstNames.DeSerialize(br.ReadBytes(36));
								this.WorkshopCardHolderIdentification.cardHolderPreferredLanguage = br.ReadBytes(2);
							}
						}
					}
				}
				public class cVehicles_Used_0505 : cFile
				{
					/// <summary>
					/// Points to the sibling container, so Read and DeSerialize see 0501's record
					/// count at the time they run, not at construction.
					/// </summary>
					cWorkshopFiles Files;
					public cVehicles_Used_0505(string Name, ushort Id, eParentDF ParentDF, cWorkshopFiles Files) : base(Name, Id, ParentDF)
					{
						this.Files = Files;
					}

					public override uint Read()
					{
						// The buffer is a 2-byte pointer plus 31 bytes per record. For example,
						// 200 records give 6202 bytes. If 0501 has not been parsed, the count is 0
						// and only the pointer is read.
						Array.Resize(ref this.Data, Files.EF_ApplicationIdentification_Data_0501.noOfCardVehicleRecords * 31 + 2);
						return base.Read();
					}

					public ushort vehiclePointerNewestRecord;
					public class cCardVehicleRecord
					{
						public cUInt24 vehicleOdometerBegin = new cUInt24();
						public cUInt24 vehicleOdometerEnd = new cUInt24();
						public DateTime vehicleFirstUse;
						public DateTime vehicleLastUse;

						public cVehicleRegistrationIdentification vehicleRegistration = new cVehicleRegistrationIdentification();
						public ushort vuDataBlockCounter;
					}
					public List<cCardVehicleRecord> cardVehicleRecords = new List<cCardVehicleRecord>();
					/// <summary>
					/// The list is filled anew from the records of this read.
					/// </summary>
					public override void DeSerialize()
					{
						// Cleared first so repeated reads do not append to the records of earlier
						// reads.
						this.cardVehicleRecords.Clear();
						using (MemoryStream ms = new MemoryStream(this.Data))
						{
							using (BinaryReader br = new BinaryReader(ms))
							{
								this.vehiclePointerNewestRecord = Tools.Rev16(br.ReadUInt16());
								// The loop count is taken from 0501 again here, so it matches the
								// count that sized the buffer in Read as long as 0501 is not
								// re-read in between.
								for (int i = 0; i < Files.EF_ApplicationIdentification_Data_0501.noOfCardVehicleRecords; ++i)
								{
									cCardVehicleRecord cardVehicleRecord = new cCardVehicleRecord();
									// The odometer values read themselves from the same
									// BinaryReader, advancing its position before the dates are
									// read.
									cardVehicleRecord.vehicleOdometerBegin.DeSerialize(br);
									cardVehicleRecord.vehicleOdometerEnd.DeSerialize(br);
									cardVehicleRecord.vehicleFirstUse = Tools.UNIXToDateTime(Tools.Rev32(br.ReadUInt32()));
									cardVehicleRecord.vehicleLastUse = Tools.UNIXToDateTime(Tools.Rev32(br.ReadUInt32()));

									// The nation byte is mapped to a TNation_Code through
									// Nation_Codes.Get_Nation.
									cardVehicleRecord.vehicleRegistration.vehicleRegistrationNation = Nation_Codes.Get_Nation(br.ReadByte());
									cardVehicleRecord.vehicleRegistration.vehicleRegistrationNumber.DeSerialize(br.ReadBytes(14));

									cardVehicleRecord.vuDataBlockCounter = Tools.Rev16(br.ReadUInt16());

									this.cardVehicleRecords.Add(cardVehicleRecord);
								}
							}
						}
					}
				}
			}
			public class cControlFiles
			{
				cApplication_Identification Application_Identification = new cApplication_Identification();
				public class cApplication_Identification : cFile
				{
					/// <summary>
					/// Uses the fixed name, Id 0x0501 and a 5-byte buffer: the same file Id as the
					/// workshop 0501, with a different length.
					/// </summary>
					public cApplication_Identification() : base("Application_Identification", 0x0501, eParentDF.DF, 5) { }

					eEquipmentType typeOfTachographCardId;
					ushort noOfControlActivityRecords;
					byte[] cardStructureVersion = new byte[2];
				}
			}

			/// <summary>
			/// Base for card files. Data's current length is the number of bytes a read requests,
			/// so subclasses resize it before calling base.Read.
			/// </summary>
			public class cFile
			{
				public ushort Id;
				public eParentDF ParentDF;
				public string Name;
				public byte[] Data;

				public cFile(string Name, ushort Id, eParentDF ParentDF, ushort Len = 0)
				{
					this.Name = Name;
					this.Id = Id;
					this.ParentDF = ParentDF;
					// With the default Len of 0, the buffer starts empty until a subclass resizes
					// it.
					Data = new byte[Len];
				}

				/// <summary>
				/// Retries a failed read once. DeSerialize runs only on 0x9000, so a failed read
				/// leaves the previously parsed fields unchanged.
				/// </summary>
				public virtual uint Read()
				{
					uint rv = 0xff;
					rv = cCard.CardReader.ReadFile(this.Id, this.ParentDF, ref this.Data);
					if (rv != 0x9000)
						rv = cCard.CardReader.ReadFile(this.Id, this.ParentDF, ref this.Data);
					if (rv != 0x9000)
						return rv;
					this.DeSerialize();
					return rv;
				}
				/// <summary>
				/// The default parses nothing, so files without an override keep only the raw bytes
				/// in Data.
				/// </summary>
				public virtual void DeSerialize() { }
			}
		}
		#endregion
	}
}
