/*
 * Builds, checksums, sends and receives framed request/response messages over a cSerialPort, and
 * defines the byte codes used in those frames along with a holder for unit identification data.
 * SendCommand picks a frame layout from the payload size, fills the header fields, computes the
 * additive checksum, then serializes, writes and logs the frame. GetCommand polls the port byte by
 * byte, resynchronizes on a valid format and target byte, and reads the body into a scratch
 * buffer. Only when the checksum matches does it copy that frame into this instance's fields, so
 * the public fields hold the outgoing frame and later the last received one.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

namespace Workshop
{
	/// <summary>
	/// Groups the byte values written into or compared against frame headers: format bytes, address
	/// bytes, request identifiers, positive-response identifiers and reject codes.
	/// </summary>
	public class C
	{
		/// <summary>
		/// GetCommand accepts a frame only if its target is SRC_IDE or SRC_ALL, and SendCommand
		/// always addresses SRC_VU from SRC_IDE.
		/// </summary>
		public const byte SRC_ALL = 0xFF;
		public const byte SRC_VU = 0xEE;
		public const byte SRC_IDE = 0xF0;

		/// <summary>
		/// FMT80 and FMTF0 carry a length field (one byte and two bytes) plus data, while FMT81 and
		/// FMTF1 carry only header, SID and checksum.
		/// </summary>
		public const byte FMT80 = 0x80;
		public const byte FMT81 = 0x81;
		public const byte FMTF0 = 0xF0;
		public const byte FMTF1 = 0xF1;

		public const byte SD = 0x81;
		public const byte ECUPS = 0x85;
		public const byte ECUAS = 0x87;

		public const byte AT_RSD = 0x7D;
		public const byte AT_SK = 0x7E;

		public const byte SCR = 0x81;
		public const byte SPR = 0x82;
		public const byte TP = 0x3E;
		public const byte STDS = 0x10;
		public const byte SA = 0x27;
		public const byte RDBI = 0x22;
		public const byte WDBI = 0x2E;
		public const byte RMBA = 0x23;
		public const byte WMBA = 0x3D;
		public const byte IOCBI = 0x2F;
		public const byte LCS = 0x87;
		public const byte RU = 0x35;
		public const byte TDR = 0x36;
		public const byte RTE = 0x37;
		public const byte ASM = 0x83;
		public const byte InB = 0x13;

		public class Timeouts
		{
			public const int DOWNLOAD_P2_MAX = 2000;
			public const int DOWNLOAD_P3_MIN = 10;
			public const int DOWNLOAD_P3_MAX = 5000;
			public const int DOWNLOAD_P1_MAX = 40;
			public const int DOWNLOAD_P5_MIN = 10;
			public const int DOWNLOAD_P5_MAX = 1200000;

			public const int CALIBRATION_P1_MAX = 40;
			public const int CALIBRATION_P2_MAX = 4000;
			public const int CALIBRATION_P3_MAX = 5000;
			public const int CALIBRATION_P4_MAX = 300;
		}

		public class Bitrate
		{
			/// <summary>
			/// These are small index values 0 to 8, not the rates themselves.
			/// </summary>
			public const byte _10400Bd = 0;
			public const byte _9600Bd = 1;
			public const byte _19200Bd = 2;
			public const byte _38400Bd = 3;
			public const byte _57600Bd = 4;
			public const byte _115200Bd = 5;
			public const byte _230400Bd = 6;
			public const byte _460800Bd = 7;
			public const byte _921600Bd = 8;
		}


		public const byte ENKM = 0x01;

		public const byte REQUEST_OVERVIEW = 0x01;
		public const byte REQUEST_ACTIVITIES = 0x02;
		public const byte REQUEST_EVENTS_FAULTS = 0x03;
		public const byte REQUEST_DETAILED_SPEED = 0x04;
		public const byte REQUEST_TECHNICAL_DATA = 0x05;
		public const byte REQUEST_CARD_DOWNLOAD = 0x06;
		public const byte REQUEST_SERTIFICAT_KEY_NKM = 0x81;
		public const byte REQUEST_SERTIFICAT_UC = 0x82;
		public const byte REQUEST_DATA_NKM = 0x84;
		public const byte REQUEST_ARHIV_NKM = 0x85;



//---------------------------------------------

		public const byte AALFI = 0x24;
		public const byte NR = 0x7F;

//Положительные ответы на запросы

		public const byte SCRPR = 0x81 + 64;
		/// <summary>
		/// Each positive-response value is its request value plus 64 (0x40), e.g. RDBIPR = 0x22 +
		/// 0x40 = 0x62.
		/// </summary>
		public const byte SPRPR = 0x82 + 64;
		public const byte TPPR = 0x3E + 64;
		public const byte STDSPR = 0x10 + 64;
		public const byte SAPR = 0x27 + 64;
		public const byte RDBIPR = 0x22 + 64;
		public const byte RMBAPR = 0x23 + 64;
		public const byte WDBIPR = 0x2E + 64;
		public const byte WMBAPR = 0x3D + 64;
		public const byte IOCBIPR = 0x2F + 64;
		public const byte VBRPR = 0x87 + 64;
		public const byte RUPR = 0x35 + 64;
		public const byte TDPR = 0x36 + 64;
		public const byte RTEPR = 0x37 + 64;
		public const byte PInB = 0x13 + 64;


		public const byte RC_GR = 0x10;    /* General reject                      */
		public const byte RC_SNS = 0x11;   /* Service not suported                */
		public const byte RC_SFNS = 0x12;  /* Subfunction not suported            */
		public const byte RC_IML = 0x13;   /* Incorrect message length or
				     invalid format                      */
		public const byte RC_CNC = 0x22;   /* Condition not correct               */
		public const byte RC_ROOR = 0x31;  /* Request out of range                */
		public const byte RC_IK = 0x35;    /* Invalid key                         */
		public const byte RC_ENA = 0x36;   /* Exceed number of attempts           */
		public const byte RC_UNA = 0x50;   /* Upload not accepted (for over-write
				     * without erase)                      */
		public const byte RC_RCR_RP = 0x78;    /* Request correctly received -
				     * response pending (ISO reject code) */
		public const byte RC_DCLE = 0x7A;  /* Data chunk lost (lost packet).      */
		public const byte RC_DNA = 0xFA;   /* Download not accepted (for over-write
				     * without erase)                      */
	}

	/// <summary>
	/// DATA starts as a 4096-byte array, but SendCommand replaces it with the caller's array and
	/// GetCommand with its scratch buffer's array, so its length is not fixed.
	/// </summary>
	public class cTransmitReciveBuffer
	{
		private Stopwatch stopWatch = new Stopwatch();

		private int error_byte;

		public byte FMT;
		public byte TGT;
		public byte SRC;
		/// <summary>
		/// LEN counts the SID plus the data bytes, so the data length is LEN - 1; it is 0 in the
		/// header-only formats.
		/// </summary>
		public ushort LEN;
		public byte SID;

		public byte[] DATA = new byte[4096];

		public byte CS;

		public cTransmitReciveBuffer()
		{}
		
		/// <summary>
		/// Swaps the two bytes, e.g. 0x1234 becomes 0x3412; since BinaryWriter writes
		/// little-endian, writing Rev16(LEN) puts the high byte of LEN first on the wire.
		/// </summary>
		public static UInt16 Rev16(UInt16 Data)
		{
			return (UInt16)(((Data & (0xff00)) >> 8) | ((Data & (0x00ff)) << 8));
		}

		/// <summary>
		/// Writes FMT, TGT, SRC, a two-byte LEN high byte first, SID, the first LEN - 1 bytes of
		/// DATA and CS, or for FMTF1 only FMT, TGT, SRC, SID and CS. For LEN 0x0103 the length goes
		/// out as 01 03, followed by 0x102 data bytes.
		/// </summary>
		public byte[] Serialize_16t()
		{
			using (MemoryStream stream_mem = new MemoryStream())
			{
				using (var binWriter = new BinaryWriter(stream_mem))
				{
					if(FMT!=C.FMTF1)
					{
						binWriter.Write(FMT);
						binWriter.Write(TGT);
						binWriter.Write(SRC);
						binWriter.Write(Rev16(LEN));
						binWriter.Write(SID);
						binWriter.Write(DATA,0,LEN-1);
						binWriter.Write(CS);
					}
					else
					{
						binWriter.Write(FMT);
						binWriter.Write(TGT);
						binWriter.Write(SRC);
						binWriter.Write(SID);
						binWriter.Write(CS);
					}
				}
				// Disposing the writer closes the stream, but MemoryStream.ToArray still returns
				// the contents of a closed stream.
				return stream_mem.ToArray();
			}
		}

		/// <summary>
		/// Same layout with a one-byte length, where (byte)LEN keeps only the low 8 bits. Example
		/// as sent by SendCommand: SID 0x22 with DATA {0x01, 0x02} gives LEN 3 and bytes 80 EE F0
		/// 03 22 01 02 86, where 86 is the low byte of the sum 0x286.
		/// </summary>
		public byte[] Serialize_8t()
		{
			using (MemoryStream stream_mem = new MemoryStream())
			{
				using (var binWriter = new BinaryWriter(stream_mem))
				{
					if(FMT!=C.FMT81)
					{
						binWriter.Write(FMT);
						binWriter.Write(TGT);
						binWriter.Write(SRC);
						binWriter.Write((byte)LEN);
						binWriter.Write(SID);
						binWriter.Write(DATA, 0, LEN - 1);
						binWriter.Write(CS);
					}
					else
					{
						binWriter.Write(FMT);
						binWriter.Write(TGT);
						binWriter.Write(SRC);
						binWriter.Write(SID);
						binWriter.Write(CS);
					}
				}
				return stream_mem.ToArray();
			}
		}

		/// <summary>
		/// When SID equals C.SCR a short payload switches to FMT81, so the data array is not sent
		/// at all and LEN becomes 0; the result is whatever the chosen sender returns.
		/// </summary>
		public UInt32 SendCommand(cSerialPort Port, byte SID, byte[] DATA)
		{
			byte FMT;
			byte TGT;
			byte SRC;


			// Payloads of up to 254 bytes go out in the one-byte length frame and larger ones in
			// the two-byte length frame. The short frame's length byte holds LEN = payload + 1, so
			// it fits only up to 254.
			if(DATA.Length<255)
			{
				FMT = C.FMT80;
				if(SID == C.SCR)
				{
					FMT = C.FMT81;
				}
				TGT = C.SRC_VU;
				SRC = C.SRC_IDE;
				return SendCommand_8t(Port, FMT, TGT, SRC, SID, DATA);
			}
			else
			{
				FMT = C.FMTF0;
				TGT = C.SRC_VU;
				SRC = C.SRC_IDE;
				return SendCommand_16t(Port, FMT, TGT, SRC, SID, DATA);
			}
		}

		/// <summary>
		/// Keeps the caller's array itself in DATA rather than a copy; LEN and DATA must be set
		/// before tCalcCS_16t runs because the checksum reads them.
		/// </summary>
		private UInt32 SendCommand_16t(cSerialPort Port, byte FMT, byte TGT, byte SRC, byte SID, byte[] DATA)
		{
			this.FMT = FMT;
			this.TGT = TGT;
			this.SRC = SRC;
			this.SID = SID;
			if (FMT != C.FMTF1)
			{
				this.DATA = DATA;
				LEN = (ushort)(1 + DATA.Length);
			}
			else
			{
				LEN = 0;
			}
			CS = tCalcCS_16t();
			byte[] serial_data = Serialize_16t();
			Port.Write(serial_data, 0, serial_data.Length);
			LogData("Tx", serial_data, serial_data.Length);
			return 0;
		}

		/// <summary>
		/// In the FMT81 case DATA keeps whatever array it held before, but LEN 0 keeps it out of
		/// both the checksum and the serialized frame; this method always returns 0.
		/// </summary>
		private UInt32 SendCommand_8t(cSerialPort Port, byte FMT, byte TGT, byte SRC, byte SID, byte[] DATA)
		{
			this.FMT = FMT;
			this.TGT = TGT;
			this.SRC = SRC;
			this.SID = SID;
			if (FMT != C.FMT81)
			{
				this.DATA = DATA;
				LEN = (ushort)(1 + DATA.Length);
			}
			else
			{
				LEN = 0;
			}
			CS = tCalcCS_8t();
			stopWatch.Restart();
			byte[] serial_data = Serialize_8t();
			Port.Write(serial_data, 0, serial_data.Length);
			LogData("Tx", serial_data, serial_data.Length);
			return 0;
		}

		/// <summary>
		/// Returns 0 when a frame to SRC_IDE or SRC_ALL arrives with a matching checksum,
		/// UInt32.MaxValue - 1 on a checksum mismatch, and UInt32.MaxValue when Timeout
		/// milliseconds pass without one. Each byte wait is capped at 40 ms, and Timeout is tested
		/// only at the top of the loop and on body-byte timeouts, so a frame already under way can
		/// finish after Timeout.
		/// </summary>
		public UInt32 GetCommand(cSerialPort Port, int Timeout)
		{
			byte	byte_get = 0;
			// A scratch frame receives the bytes, so a broken or rejected frame never changes this
			// instance's fields.
			cTransmitReciveBuffer	temp_buffer = new cTransmitReciveBuffer();

			UInt32 serial_result = UInt32.MaxValue;
			Stopwatch sw1 = new Stopwatch();
			sw1.Start();
			error_byte = 0;

			while (sw1.ElapsedMilliseconds < Timeout)
			{
				serial_result = GetByte(ref byte_get, Port, 40);
					if (serial_result == 0)
					{
						bool header_found = false;
						// Only FMT80, FMT81 and FMTF0 start a frame here. If the byte after a
						// format byte is not an accepted target but is itself a format byte, it
						// becomes the new FMT. Example: for 80 81 F0, 81 fails as a target,
						// becomes FMT, and F0 is then accepted as TGT.
						while (true)
						{
							temp_buffer.FMT = byte_get;
							if ((temp_buffer.FMT != C.FMT81) &&
								(temp_buffer.FMT != C.FMT80) && (temp_buffer.FMT != C.FMTF0))
							{
								break;
							}
							serial_result = GetByte(ref byte_get, Port, 40);
							if (serial_result != 0)
							{
								break;
							}
							temp_buffer.TGT = byte_get;
							if (temp_buffer.TGT == C.SRC_IDE || temp_buffer.TGT == C.SRC_ALL)
							{
								header_found = true;
								break;
							}
							if ((byte_get != C.FMT81) &&
								(byte_get != C.FMT80) && (byte_get != C.FMTF0))
							{
								break;
							}
						}
						if (!header_found)
						{
							// The byte that ended the search is dropped and a fresh byte is
							// awaited.
							continue;
						}
						serial_result = GetByte(ref byte_get, Port, 40);
						if (serial_result == 0)
						{
							temp_buffer.SRC = byte_get;

							// In the header-only frame the SID follows SRC directly and no data is
							// read.
							if (temp_buffer.FMT == C.FMT81) // нулевой формат
							{
								temp_buffer.LEN = 0;
								serial_result = GetByte(ref byte_get, Port, 40);
								if (serial_result != 0)
								{
									continue;
								}
								temp_buffer.SID = byte_get;
							}
							else if(temp_buffer.FMT == C.FMT80) //полный формат менее 256 байт
							{
								serial_result = GetByte(ref byte_get, Port, 40);
								if (serial_result != 0)
								{
									continue;
								}
								temp_buffer.LEN = byte_get;
								// LEN counts the SID, so a frame with LEN 0 is dropped.
								if (temp_buffer.LEN == 0)
								{
									continue;
								}
								serial_result = GetByte(ref byte_get, Port, 40);
								if (serial_result != 0)
								{
									continue;
								}
								temp_buffer.SID = byte_get;
								int i = 0;
								// Body bytes fill DATA from index 0, and a timed-out byte is
								// retried at the same index rather than skipped.
								while (i < (temp_buffer.LEN - 1))
								{
									serial_result = GetByte(ref byte_get, Port, 40);
									if (serial_result != 0)
									{
										// More than 50 byte timeouts in this call, or the end of
										// Timeout, ends the body read.
										error_byte++;
										if (error_byte > 50 || sw1.ElapsedMilliseconds >= Timeout)
										{
											break;
										}
										else
										{
											continue;
										}
									}
									temp_buffer.DATA[i] = byte_get;
									i++;
								}
								// If the body read stopped on a timeout, the partial frame is
								// dropped and the header search resumes.
								if (serial_result != 0)
								{
									continue;
								}
							}
							else if (temp_buffer.FMT == C.FMTF0) //полный формат более 256 байт
							{
								byte	rx_len_h = 0;
								byte	rx_len_l = 0;

								serial_result = GetByte(ref byte_get, Port, 40);
								if (serial_result != 0)
								{
									continue;
								}
								rx_len_h = byte_get;
								serial_result = GetByte(ref byte_get, Port, 40);
								if (serial_result != 0)
								{
									continue;
								}
								rx_len_l = byte_get;
								// The high byte arrives first, matching Serialize_16t; e.g. 01 03
								// gives LEN 0x0103 = 259, so 258 data bytes follow the SID.
								temp_buffer.LEN = (ushort)(rx_len_l + rx_len_h * 256);
								// Rejects LEN 0 (it counts the SID) and lengths whose data part
								// would not fit in DATA (4096 bytes); the frame is dropped and the
								// search for a header starts again.
								if (temp_buffer.LEN == 0 || temp_buffer.LEN - 1 > temp_buffer.DATA.Length)
								{
									continue;
								}
								serial_result = GetByte(ref byte_get, Port, 40);
								if (serial_result != 0)
								{
									continue;
								}
								temp_buffer.SID = byte_get;
								int i = 0;
								while (i < (temp_buffer.LEN - 1))
								{
									serial_result = GetByte(ref byte_get, Port, 40);
									if (serial_result != 0)
									{
										error_byte++;
										if (error_byte > 50 || sw1.ElapsedMilliseconds >= Timeout)
										{
											break;
										}
										else
										{
											continue;
										}
									}
									temp_buffer.DATA[i] = byte_get;
									i++;
								}
							}
							// The checksum byte follows the data in every format; the
							// two-length-byte sum is used only for FMTF0, since only that format
							// carries two length bytes.
							serial_result = GetByte(ref byte_get, Port, 40);
								if (serial_result == 0)
								{
									temp_buffer.CS = byte_get;
									if (temp_buffer.FMT == C.FMTF0)
									{
										if (temp_buffer.tCalcCS_16t() != temp_buffer.CS)
										{
											// The frame is discarded at once without a retry, and
											// this instance keeps its previous contents.
											return UInt32.MaxValue - 1;
										}
									}
									else
									{
										if (temp_buffer.tCalcCS_8t() != temp_buffer.CS)
										{
											return UInt32.MaxValue - 1;
										}
									}
									FMT = temp_buffer.FMT;
									TGT = temp_buffer.TGT;
									SRC = temp_buffer.SRC;
									LEN = temp_buffer.LEN;
									SID = temp_buffer.SID;
									// This instance takes the scratch buffer's array, so the
									// previous DATA array, possibly one passed to SendCommand, is
									// no longer referenced here and is not overwritten.
									DATA = temp_buffer.DATA;
									CS = temp_buffer.CS;

									// The Rx log line is rebuilt from the parsed fields rather
									// than from the raw bytes, so bytes skipped while searching
									// for a header are not logged.
									if (temp_buffer.FMT == C.FMTF0)
									{
										byte[] temp = temp_buffer.Serialize_16t();
										LogData("Rx", temp, temp.Length);
									}
									else
									{
										byte[] temp = temp_buffer.Serialize_8t();
										LogData("Rx", temp, temp.Length);
									}
									return 0;
								}
						}
					}

			}


			return UInt32.MaxValue;
		}

		public static object locker = new object();
		/// <summary>
		/// Polls BytesToRead continuously until a byte is available or TimeOut milliseconds have
		/// passed, then reads one byte. Returns 0 on success, and UInt32.MaxValue on timeout with
		/// Byte left unchanged.
		/// </summary>
		private UInt32 GetByte(ref Byte Byte, cSerialPort Port, long TimeOut)
		{
			byte[] serial_data = new byte[1];
			Stopwatch stopW = Stopwatch.StartNew();
			while (Port.BytesToRead == 0)
			{
				if (stopW.ElapsedMilliseconds > TimeOut)
				{
					stopW.Stop();
					return UInt32.MaxValue;
				}
			}

			stopW.Stop();

			Port.Read(ref serial_data, 0, 1);
			Byte = serial_data[0];
			return 0;
		}

		/// <summary>
		/// Adds the header bytes, both LEN bytes, SID and the LEN - 1 data bytes; in the default
		/// unchecked context byte addition keeps only the low 8 bits. For LEN 0x0103 the length
		/// adds 0x01 + 0x03, and for FMTF1 LEN is 0, so it adds nothing.
		/// </summary>
		private byte tCalcCS_16t()
		{
			byte CS = 0;

			CS += FMT;
			CS += TGT;
			CS += SRC;
			CS += (byte)LEN;
			CS += (byte)(LEN >> 8);
			CS += SID;

			if(FMT!=C.FMTF1)
			{
				for (int i = 0; i < (LEN - 1); i++)
				{
					CS += DATA[i];
				}
			}

			return CS;
		}

		/// <summary>
		/// Uses the single length byte; for FMT81 LEN is 0 and the data loop is skipped, so the sum
		/// covers only FMT, TGT, SRC and SID.
		/// </summary>
		private byte tCalcCS_8t()
		{
			byte CS = 0;

			CS += FMT;
			CS += TGT;
			CS += SRC;
			CS += (byte)LEN;
			CS += SID;

			if (FMT != C.FMT81)
			{
				for (int i = 0; i < (LEN - 1); i++)
				{
					CS += DATA[i];
				}
			}

			return CS;
		}


		/// <summary>
		/// Logs the frame as a line of hex bytes separated by spaces, each padded to two digits,
		/// such as "Tx 10:15:02:123 - 0A FF ".
		/// </summary>
		public void LogData(string TxRx, byte[] Data, int Len)
		{
			string data_Cur = "";
			// Only the first Len bytes are logged, whatever the array's length.
			for (int i = 0; i < Len; i++)
			{
				if(Data[i]<0x10)
				{
					data_Cur += "0";
				}
				data_Cur += Convert.ToString(Data[i], 16);
				data_Cur += " ";
			}
			// The "hh" pattern is a 12-hour clock, so morning and afternoon times print alike.
			cLog.ToFile(true, true, true, TxRx + " " + DateTime.Now.ToString("hh:mm:ss:fff") + " - " + data_Cur.ToUpper());
		}
	}

	//--------------------------------------------------
	//
	//						Chapter 1 - Identification
	//                  Статистика Тахографа
	//--------------------------------------------------

	public class cVuIdentification
	{
		public struct sVuSoftwareIdentification
		{
			public string vuSoftwareVersion
			{
				get;
				set;
			}
			public uint VuSoftInstallationDate
			{
				get;
				set;
			}
		}
		/// <summary>
		/// Stored as a byte, with members 1 to 4 and no zero member, so default(eInitTacho) is not
		/// one of the named values.
		/// </summary>
		public enum eInitTacho : byte
		{
			SetId_ReadyTobase = 1, /*Начальные значения установлены, готовы к установке в паз стенда*/
			InBase_ReadyToVerif = 2,/*Тахограф находится в пазу, готов к калибровки и проверке*/
			OkVerif_ReadyTobase = 3,/*Калибровка проведена успешна Готов к установке в паз*/
			AllOk_ReadyToSale = 4,  /*Все Ок, Готов к продаже*/
		};
		public string vuManufacturerName;
		public cCodeString vuManufacturerAddress;
		public string vuPartNumber;
		public struct sExtendedSerialNumber
		{
			public uint serialNumber
			{
				get;
				set;
			}
			public Byte[] monthYear
			{
				get;
				set;
			}
			public Byte type
			{
				get;
				set;
			}
			public Byte manufacturerCode
			{
				get;
				set;
			}
		}
		public sExtendedSerialNumber vuSerialNumber;
		public sVuSoftwareIdentification VuSoftwareIdentification;
		public uint vuManufacturingDate;
		public Byte[] vuApprovalNumber;
		public uint InitWord;
		/// <summary>
		/// The constructor leaves Support false; cVuIdentification sets value to UInt32.MaxValue as
		/// its default.
		/// </summary>
		public class cVerifyDate
		{
			public UInt32 value;
			public Boolean Support;
			public cVerifyDate()
			{}
		};
		//Add Info
		public class cAddInfo
		{
			public Byte TachoCodeFBU
			{
				get;
				set;
			}
			public cVerifyDate VerifyDate = new cVerifyDate();
			public eInitTacho ProductionTachoStatus;

			public cAddInfo()
			{ }
		};
		public cAddInfo AddInfo = new cAddInfo();

		/// <summary>
		/// Because vuSerialNumber and VuSoftwareIdentification are fields, not properties, their
		/// struct members can be set in place here. monthYear starts as an empty array, and the
		/// approval number as eight ASCII '0' bytes (0x30).
		/// </summary>
		public cVuIdentification()
		{
			vuManufacturerAddress = new cCodeString();
			vuPartNumber = "";
			vuSerialNumber.serialNumber = 0;
			vuSerialNumber.monthYear = new Byte[0];
			vuSerialNumber.type = 0;
			vuSerialNumber.manufacturerCode = 0;
			VuSoftwareIdentification.vuSoftwareVersion = "";
			VuSoftwareIdentification.VuSoftInstallationDate = 0;
			vuManufacturingDate = 0;
			vuApprovalNumber = System.Text.Encoding.ASCII.GetBytes("00000000");
			AddInfo.TachoCodeFBU = 0;
			AddInfo.VerifyDate.value = UInt32.MaxValue;
			AddInfo.ProductionTachoStatus = eInitTacho.SetId_ReadyTobase;
			InitWord = 0;
		}
	};
}
