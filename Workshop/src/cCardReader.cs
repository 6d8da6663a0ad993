/*
 * Wraps SmartCardsCommandsClass for one named reader. It tracks connection state and caches the
 * selected DF and EF, so ReadFile sends select commands only when the target changes. Connect and
 * Disconnect return the library codes (0 on success), while card commands return status words
 * compared with 0x9000. MseSet, MutualAuth and ReadFile write each outcome to the log through
 * cLog.ToFile.
 */
using System;
using SmartCardsCommands;
using System.Windows.Forms;

namespace Workshop
{
	public class cCardReader
	{
		public cCardReader(string Name)
		{
			this.Name = Name;
		}
		/// <summary>
		/// Runs on the GC thread when the object is collected and disconnects whatever the value of
		/// Connected.
		/// </summary>
		~cCardReader()
		{
			this.Disconnect();
		}

		SmartCardsCommandsClass SmartCard = new SmartCardsCommandsClass();
		string ATR = "";
		public string Name = "";
		public UInt16 SelectedEF;
		public eParentDF SelectedDF;
		/// <summary>
		/// Set only by Connect after every step succeeds, and cleared by Disconnect whatever its
		/// result.
		/// </summary>
		public bool Connected = false;

		/// <summary>
		/// If already connected, the reader is disconnected and connected again, giving a fresh
		/// session that starts in the MF with no file selected; Connected stays false if any step
		/// fails.
		/// </summary>
		public uint Connect()
		{
			uint rv;

			if (!this.Connected)
			{
				rv = this.SmartCard.Card_Connect(this.Name, ref this.ATR);
				if (rv != 0)
					return rv;
			}
			else
			{
				this.Connected = false;
				rv = this.SmartCard.Card_Disconnect();
				if (rv != 0)
					return rv;

				rv = this.SmartCard.Card_Connect(this.Name, ref this.ATR);
				if (rv != 0)
					return rv;
			}
			this.SelectedDF = eParentDF.MF;
			this.SelectedEF = 0;
			this.Connected = true;
			return rv;
		}
		public uint Disconnect()
		{
			uint rv = this.SmartCard.Card_Disconnect();
			// Connected is cleared even when Card_Disconnect returns an error code.
			this.Connected = false;
			return rv;
		}

		public uint VerifyPIN(byte[] PIN)
		{
			return this.SmartCard.Card_VerifyPIN(PIN);
		}
		public uint VerifyCert(byte[] Cert)
		{
			return this.SmartCard.Card_VerifyCert(Cert);
		}

		public uint GetFullCardNumber(ref byte[] Data)
		{
			return this.SmartCard.Card_GetFullCardNumber(ref Data);
		}

		public uint GetCHALLENGE(ref byte[] Data)
		{
			return this.SmartCard.Card_GetCHALLENGE(ref Data);
		}

		public uint GetResponse(byte P3, ref byte[] Data)
		{
			return this.SmartCard.Card_GetResponse(P3, ref Data);
		}


		public uint MseSet(byte[] NKM_ID_Key)
		{
			uint rv = 0x0;
			cLog.ToFile(true, true, true, "Tx " + DateTime.Now.ToString("hh:mm:ss:fff") + " Устанавливаем контекст безопасности в Карту ");
			rv = this.SmartCard.Card_MseSet(NKM_ID_Key);
			if (rv == 0x9000)
			{
				cLog.ToFile(true, true, true, "Tx " + DateTime.Now.ToString("hh:mm:ss:fff") + " Выполнили MseSet : " + Convert.ToString(rv, 16));
			}
			else
			{
				cLog.ToFile(true, true, true, "Tx " + DateTime.Now.ToString("hh:mm:ss:fff") + " НЕ выполнили MseSet: " + Convert.ToString(rv, 16));
				return rv;
			}

			return rv;
		}
		public uint MutualAuth(byte[] S_RND_CS)
		{
			uint rv = 0x0;
			cLog.ToFile(true, true, true, "Tx " + DateTime.Now.ToString("hh:mm:ss:fff") + " Начинаем взаимную авторизацию в Карте");
			rv = this.SmartCard.Card_MutualAuth(S_RND_CS);
			// Treats a status whose high byte is 0x61 as success. For example, 0x6110 >> 8 is
			// 0x61, meaning response bytes are waiting to be fetched with GetResponse.
			if ((rv >> 8) == 0x61)
			{
				cLog.ToFile(true, true, true, "Tx " + DateTime.Now.ToString("hh:mm:ss:fff") + " Выполнили  взаимную авторизацию в Карте : " + Convert.ToString(rv, 16));
			}
			else
			{
				cLog.ToFile(true, true, true, "Tx " + DateTime.Now.ToString("hh:mm:ss:fff") + " НЕ выполнили  взаимную авторизацию в Карте: " + Convert.ToString(rv, 16));
			}

			return rv;
		}
		public uint ReadFile(UInt16 Id, eParentDF ParentDF, ref byte[] Data)
		{
			uint rv = 0x0;
			// The DF and EF selections are cached so a repeat read skips the select commands; a
			// connect clears the cache, and selecting the DF clears the selected EF.
			if (SelectedDF != ParentDF)
			{
				// The same fixed catalog name is selected for any ParentDF that differs from the
				// cached one. On failure the cache is left untouched.
				rv = this.SmartCard.Card_SelectCatalog(new byte[] { 0xFF, 0x54, 0x41, 0x43, 0x48, 0x4F });
				if (rv != 0x9000)
				{
					return rv;
				}
				// Selecting a catalog leaves no EF selected, so the EF cache is reset to force a
				// select below.
				SelectedEF = 0;
			}
			SelectedDF = ParentDF;

			if (SelectedEF != Id)
			{
				// The Id is sent big-endian. For example, 0xC201 becomes {0xC2, 0x01}.
				rv = this.SmartCard.Card_SelectFileID(new byte[] { (byte)((Id >> 8) & 0xFF), (byte)(Id & 0xFF) });
				if (rv != 0x9000)
				{
					cLog.ToFile(true, true, true, "Rx " + DateTime.Now.ToString("hh:mm:ss:fff") + " Ошибка выбора файла с Карты: " + Convert.ToString(Id, 16)+" 0x"+ Convert.ToString(rv, 16));
					return rv;
				}
			}
			// Reached only after a successful select or a cache hit, so the cache never records a
			// file whose select failed.
			SelectedEF = Id;
			// Reads Data.Length bytes from offset 0, so callers must size Data before calling.
			rv = this.SmartCard.Card_ReadBinary2B(0x00, 0x00, Data.Length, ref Data);
			if (rv == 0x9000)
			{
				cLog.ToFile(true, true, true, "Rx " + DateTime.Now.ToString("hh:mm:ss:fff") + " Прочитали файл с Карты: " + Convert.ToString(Id, 16));
			}
			else
			{
				cLog.ToFile(true, true, true, "Rx " + DateTime.Now.ToString("hh:mm:ss:fff") + " Ошибка чтения файла с Карты: " + Convert.ToString(Id, 16));
			}
			return rv;

		}
	}
}
