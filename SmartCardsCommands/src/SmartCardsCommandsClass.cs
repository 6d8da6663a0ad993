/*
 * Wraps the Windows PC/SC smart-card API in WinScard.dll and sends ISO 7816-4 style command APDUs
 * to a card over the T=0 protocol. The constructor opens a resource-manager context held in
 * hContext. Card_GetListReaders uses that context to name the readers, and Card_Connect opens an
 * exclusive card handle in phCard and reads the card's ATR. The command methods build a header of
 * class, instruction, P1, P2 and length bytes, append any data with Array_Concat and send it
 * through SCardTransmit. Each returns either the nonzero PC/SC error or the card's two status
 * bytes as one number such as 0x9000. The 2B methods split long reads and writes into 240-byte
 * blocks, and Card_Disconnect and Card_ReleaseContext close the handles in reverse order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace SmartCardsCommands
{
    /// <summary>
    /// Holds one context and one card handle at a time, so calling Card_Connect again overwrites
    /// phCard and later commands go to the newest card.
    /// </summary>
    public class SmartCardsCommandsClass
    {
        /// <summary>
        /// Share modes for SCardConnect. Card_Connect uses the exclusive mode, so no other
        /// application can open the card while this object is connected.
        /// </summary>
        private const uint SCARD_SHARE_SHARED = 2;
        private const uint SCARD_SHARE_EXCLUSIVE = 1;

        /// <summary>
        /// Protocol bit flags, where ANY is T0 | T1 (1 | 2 = 3). Only T0 is used, both when
        /// connecting and in every send request.
        /// </summary>
        private const uint SCARD_PROTOCOL_T0 = 1;
        private const uint SCARD_PROTOCOL_T1 = 2;
        private const uint SCARD_PROTOCOL_ANY = 3;

        /// <summary>
        /// Attribute ID given to SCardGetAttrib so that it returns the card's ATR bytes.
        /// </summary>
        private const uint SCARD_ATTR_ATR_STRING = 0x00090303;

        /// <summary>
        /// Disposition for SCardDisconnect that leaves the card in the reader as it is, with no
        /// reset or eject.
        /// </summary>
        private const int SCARD_LEAVE_CARD = 0;

        /// <summary>
        /// Protocol control header passed to SCardTransmit. Its two uint fields make it 8 bytes,
        /// which is why every caller sets cbPciLength to 8.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SCARD_IO_REQUEST
        {
            public uint dwProtocol;
            public uint cbPciLength;
        }

        /// <summary>
        /// These PC/SC entry points return 0 on success and an error code otherwise, and the
        /// wrappers below treat any nonzero value as failure.
        /// </summary>
        [DllImport("WinScard.dll", EntryPoint = "SCardEstablishContext")]
        private static extern int SCardEstablishContext(uint dwScope, nint notUsed1, nint notUsed2, out nint hContext);

        [DllImport("WinScard.dll", EntryPoint = "SCardReleaseContext")]
        private static extern int SCardReleaseContext(nint hContext);

        [DllImport("WinScard.dll", EntryPoint = "SCardConnect")]
        private static extern int SCardConnect
                (
                    nint hContext,
                    string cReaderName,
                    uint dwShareMode,
                    uint dwPrefProtocol,
                    ref nint phCard,
                    ref nint ActiveProtocol
                );

        [DllImport("WinScard.dll", EntryPoint = "SCardDisconnect")]
        private static extern int SCardDisconnect(nint hCard, int Disposition);

        /// <summary>
        /// The ANSI variant writes the reader names into a byte buffer, each name ending in a zero
        /// byte and the whole list ending in one more zero. pcchReaders is the length in
        /// characters, both terminators included.
        /// </summary>
        [DllImport("WinScard.dll", EntryPoint = "SCardListReadersA", CharSet = CharSet.Ansi)]
        private static extern int SCardListReaders(
            nint hContext,
            byte[]? mszGroups,
            byte[]? mszReaders,
            ref uint pcchReaders
        );

        /// <summary>
        /// Every caller passes IntPtr.Zero for pioRecvPci, so no receive header comes back.
        /// pcbRecvLength goes in as the buffer size and comes back as the number of bytes the card
        /// sent, status word included.
        /// </summary>
        [DllImport("WinScard.dll", EntryPoint = "SCardTransmit")]
        internal static extern int SCardTransmit
                (
                    nint phCard,
                    ref SCARD_IO_REQUEST pioSendPci,
                    byte[] pbSendBuffer,
                    uint cbSendLength,
                    nint pioRecvPci,
                    byte[] pbRecvBuffer,
                    ref int pcbRecvLength
                );

        [DllImport("WINSCARD.DLL", EntryPoint = "SCardReconnect")]
        internal static extern int SCardReconnect
        (
            nint phCard,
            uint dwShareMode,
            uint dwPrefProtocol,
            uint dwInitialization,
            ref nint ActiveProtocol
        );

        /// <summary>
        /// pcbAttrLen goes in as the buffer size and comes back as the length of the ATR actually
        /// written.
        /// </summary>
        [DllImport("winscard.dll", EntryPoint = "SCardGetAttrib", SetLastError = true)]
        static extern int SCardGetAttrib(
            nint phCard,
            uint dwAttrId,      // SCARD_ATTR_ATR_STRING
            byte[] pbAttr,      // Buffer for ATR
            ref int pcbAttrLen  // Length of buffer
        );

        [DllImport("WinScard.dll", EntryPoint = "SCardFreeMemory")]
        private static extern int SCardFreeMemory(nint hContext, string cResourceToFree);

        /// <summary>
        /// Context handle made in the constructor and used for listing readers and for connecting.
        /// Both the finalizer and Card_ReleaseContext release it.
        /// </summary>
        private nint hContext = IntPtr.Zero;
        /// <summary>
        /// Card handle written by Card_Connect and read by every transmit. It stays zero until a
        /// connect succeeds and is not cleared on disconnect.
        /// </summary>
        private nint phCard = IntPtr.Zero;

        public SmartCardsCommandsClass()
        {
            // The result is not checked here. If no context is made, the later calls that use
            // hContext report the error instead.
            SCardEstablishContext(SCARD_SHARE_SHARED, IntPtr.Zero, IntPtr.Zero, out hContext);
        }
        ~SmartCardsCommandsClass()
        {
            // Runs when the garbage collector finalizes the object, so the context is released
            // even if Card_ReleaseContext was never called.
            SCardReleaseContext(hContext);
        }
        /// <summary>
        /// 1.1 SCardListReader
        /// 命令
        /// 参数
        /// UInt32 phContext - 由[SCardEstablishContext]命令返回的函数值SCARD_S_SUCCESS。
        /// String Groups 0x00 - 采用系统缺省的组名，或者设置为一个字符串变量表示组名，不会区分大小写。
        /// UInt32 pchReaders 在phContext的对象，用于表示不同的读写器。
        /// 返回值
        /// .0x00000000 - SCARD_S_SUCCESS, 命令执行成功。
        /// .0x8010002E - SCARD_E_NO_READERS_AVAILABLE, 没有读写器可用。
        /// .0x80100002 - SCARD_E_CANCELLED, 用户操作已被取消。
        /// .0x80100008 - SCARD_E_INVALID_HANDLE, 无效的环境句柄。
        /// .0x80100011 - SCARD_E_INVALID_VALUE, 无效的参数。
        /// .0x8010002F - SCARD_E_SERVICE_STOPPED, 智能卡资源管理器已经被关闭，可能是关机或操作系统转换到另外一个用户中。
        /// .0x80100016 - SCARD_E_NO_MEMORY, 没有足够的内存用于返回参数reader names。
        /// .0x8010001D - SCARD_E_READER_UNAVAILABLE, 指定的读写设备已删除。
        /// 说明：如果函数执行成功，读写名称存放于phContext中，并返回类似下面的文本："BldLab|PC|ACR38 Smart CardReader 0\AblLab|PC|ACR38 Smart Card Reader 0"。
        /// </summary>
        /// <param name="ListReaders">存放读写器列表</param>
        /// <returns>返回操作状态码：0：操作成功；2：获取读卡器列表长度失败；3：获取读卡器列表失败；</returns>
        public uint Card_GetListReaders(ref List<string> ListReaders)
        {
            // The first call fills pchReaders with the list length in characters, and that value
            // then sizes the buffer for the second call.
            uint pchReaders = 0;
            int lResult = 0;
            uint Rv = 0;
            int Indx = -1;
            // Zero character that separates reader names and also ends the list.
            char ch0 = (char)0;

            // Get readers length
            lResult = SCardListReaders(hContext, null, null, ref pchReaders);
            if (lResult != 0)
            {
                // Status 2 means even the length query failed, for example when the system has no
                // readers, and ListReaders is left untouched.
                return 2;
            }

            // Fill name buffer
            byte[] NameBuffer = new byte[pchReaders];
            // The second call fills the buffer and updates pchReaders to the length actually
            // written.
            lResult = SCardListReaders(hContext, null, NameBuffer, ref pchReaders);
            if (lResult != 0)
            {
                return 3;
            }

            // Convert char array to ASCII string
            string NameList = Encoding.ASCII.GetString(NameBuffer);

            // Parse names into List
            int n = (int)pchReaders;
            // n tracks how many characters are left to parse, so each Substring stays inside the
            // string.
            if (n > 0)
            {
                // Stops when the remaining text starts with the extra terminator, which an empty
                // name would also produce.
                while (NameList[0] != ch0)
                {
                    // Example: for "A\0B\0\0" with n = 5, "A" is taken, n becomes 3 and the rest
                    // is "B\0\0". Then "B" is taken, n becomes 1 and the rest is "\0", which ends
                    // the loop.
                    Indx = NameList.IndexOf(ch0);
                    string sTmp = NameList.Substring(0, Indx);
                    ListReaders.Add(sTmp);
                    // Subtracts the name and its single terminator, so n always equals the length
                    // of what is left.
                    n = n - (sTmp.Length + 1);
                    NameList = NameList.Substring(Indx + 1, n);
                }
            }

            // Rv is never changed, so success is reported as 0 with the names appended to whatever
            // ListReaders already held.
            return Rv;
        }

        /// <summary>
        /// 1.2 SCardConnect
        /// 命令：
        /// 参数：
        /// UInt32 hContext - 由命令[SCardEstablishContext]返回的函数值SCARD_S_SUCCESS。
        /// String cReaderName - 由[SCardListReaders]返回的读写器名称。
        /// UInt32 dwShareMode - 共享模式：独占（SCARD_SHARE_EXCLUSIVE）| 共享（SCARD_SHARE_SHARED）
        /// UInt32 dwPrefProtocol - 智能卡支持的数据通信协议。SCARD_PROTOCOL_T0 | SCARD_PROTOCOL_T1 | SCARD_PROTOCOL_R 
        /// UInt32 phCard - 连接信息句柄，0值表示句柄无效。
        /// UInt32 ActiveProtocol - 当前使用的通信协议 
        /// 连接成功后读取卡片的ATR。
        /// </summary>
        /// <param name="readerName">读卡器名称</param>
        /// <param name="ATR">返回卡片的ATR，以空格分隔的十六进制字符串</param>
        /// <returns>0：操作成功；1：连接失败；2：获取ATR失败；</returns>
        public uint Card_Connect(string readerName, ref string ATR)
        {
            // Receives the protocol the reader agreed on. It is not kept after this call, since
            // the send requests always state T0.
            nint activeProtocol = IntPtr.Zero;
            int lResult = 0;
            uint Rv = 0;
            // Cleared first, so both failure returns leave ATR empty.
            ATR = "";

            // Opens the card exclusively and requires T0. On success the handle lands in the
            // phCard field for all later commands.
            lResult = SCardConnect(
                    hContext,
                    readerName,//读卡名称
                    SCARD_SHARE_EXCLUSIVE,
                    SCARD_PROTOCOL_T0,
                    //读写器与智能卡间的通信协议
                    ref phCard, //输出参数，卡连接后的初始句柄
                    ref activeProtocol //输出，传输数据时使用的协议
                    );

            if (lResult != 0)
            {
                return 1;
            }

            // 获取ATR   
            byte[] atrBuf = new byte[255];
            // The 255-byte buffer size goes in, and atrLen comes back as the real ATR length used
            // below.
            int atrLen = atrBuf.Length;
            lResult = SCardGetAttrib(phCard, SCARD_ATTR_ATR_STRING, atrBuf, ref atrLen);
            if (lResult != 0)
            {
                // Disconnects before returning so that a failed ATR read does not leave the card
                // held exclusively.
                SCardDisconnect(phCard, SCARD_LEAVE_CARD);
                return 2;
            }
            // BitConverter gives uppercase hex joined by dashes, for example bytes 0x3B, 0x02
            // become "3B-02", which the Replace turns into "3B 02".
            ATR = BitConverter.ToString(atrBuf, 0, atrLen).Replace("-", " ");


            return Rv;
        }

        /// <summary>
        /// 1.3 SCardDisconnect
        /// 
        /// 命令
        /// 
        /// 参数
        /// UInt32 phCard – 打开智能卡后返回的连接句柄，由命令[SCardConnect]返回。
        /// UInt32 Disposition 0x00 – 卸载智能卡
        /// 返回值
        /// 0x00000000 - SCARD_S_SUCCESS, 命令执行成功
        /// 0x8010002F - SCARD_E_SERVICE_STOPPED, 智能卡资源管理器已经被关闭，可能是关机或操作系统转换到另外一个用户中。
        /// 0x80100008 - SCARD_E_INVALID_HANDLE,传入命令中的phCard含有无效的数据。
        /// </summary>
        /// <returns>0：操作成功；其它：SCardDisconnect返回的错误码；</returns>
        public uint Card_Disconnect()
        {
            // Returns the raw PC/SC code as uint, so 0 means success. phCard keeps its old value
            // afterwards.
            return (uint)SCardDisconnect(phCard, SCARD_LEAVE_CARD);
        }

        /// <summary>
        /// 4.1 SCardReleaseContext
        /// 命令
        /// 参数
        /// UInt32 phContext - 由命令[SCardEstablishContext]返回的函数一值reader names
        /// 返回值
        /// .0x00000000 - SCARD_S_SUCCESS, 命令执行成功。
        /// .0x8010002F - SCARD_E_SERVICE_STOPPED, 智能卡资源管理器已经被关闭，可能是关机或操作系统转换到另外一个用户中。
        /// .0x80100008 - SCARD_E_INVALID_HANDLE, 无效的环境句柄。
        /// </summary>
        /// <returns>SCardReleaseContext的返回值</returns>
        public uint Card_ReleaseContext()
        {
            // Sets hContext to zero after releasing, so further listing or connect calls run with
            // a zero context.
            uint Rv = (uint)SCardReleaseContext(hContext);
            hContext = IntPtr.Zero;

            return Rv;
        }

        //EF01 - 身份证号 文件目录
        //EF02 - 姓名 文件目录
        //EF03 - 性别 文件目录
        //EF04 - 民族 文件目录
        //EF05 - 出生年月 文件目录
        //EF06 - 地址 文件目录
        //EF07 - 签发机关 文件目录
        //EF08 - 签发日期 文件目录
        //EF09 - 证件有效期 文件目录
        //EF10 - 照片 文件目录
        //EF11 - 版本标识 文件目录
        //EF12 - 指纹1 文件目录
        //EF13 - 预留 文件目录
        //EF13 - 指纹2 文件目录
        //EF14 - 自然人唯一识别号 文件目录

        /// <summary>
        ///  选择MF下的子目录
        /// </summary>
        /// <param name="CatalogName">目录名称</param>
        /// <returns>返回值为SW1SW2</returns>
        public uint Card_SelectCatalog(byte[] CatalogName)
        {
            // Each command method builds the same T=0 send header. The 8 is the size of the
            // struct.
            SCARD_IO_REQUEST pioSendRequest = new();
            pioSendRequest.dwProtocol = SCARD_PROTOCOL_T0; // SCARD_PROTOCOL_x; 
            pioSendRequest.cbPciLength = 8;

            // Five-byte header whose last byte is replaced by the name length (Lc). For example, a
            // 6-byte CatalogName gives Lc = 6 and an 11-byte command.
            byte[] send = { 0x00, 0xA4, 0x04, 0x0C, 0x00 };
            send[4] = (byte)CatalogName.Length;
            // Only two bytes are expected back, so only the status word is read and no response
            // data.
            byte[] receive = new byte[2];
            int receiveLength = receive.Length;
            uint lResult = 0;

            Array_Concat(ref send, ref CatalogName);

            lResult = (uint)SCardTransmit(phCard, ref pioSendRequest,
                send, (uint)send.Length,
                IntPtr.Zero, receive, ref receiveLength);

            // PC/SC errors are 0x8010xxxx values, so they do not overlap the 16-bit status words
            // returned below.
            if (lResult != 0) return lResult;

            // Joins SW1 and SW2, so bytes 0x90, 0x00 become 0x9000.
            return receive[0] * 256u + receive[1];
        }

        /// <summary>
        /// 选择一个目录或文件
        /// </summary>
        /// <param name="FileID">目录文件名</param>
        /// <returns>9000成功，其它失败</returns>
        public uint Card_SelectFileID(byte[] FileID)
        {
            SCARD_IO_REQUEST pioSendRequest = new();
            pioSendRequest.dwProtocol = SCARD_PROTOCOL_T0; // SCARD_PROTOCOL_x; 
            pioSendRequest.cbPciLength = 8;

            // Lc is fixed at 2, so FileID must be exactly two bytes for the command length to
            // match.
            byte[] send = { 0x00, 0xA4, 0x02, 0x0C, 0x02 };
            byte[] receive = new byte[2];
            int receiveLength = receive.Length;

            uint lResult = 0;

            Array_Concat(ref send, ref FileID);

            lResult = (uint)SCardTransmit(phCard, ref pioSendRequest,
                send, (uint)send.Length,
                IntPtr.Zero, receive, ref receiveLength);

            if (lResult != 0) return lResult;

            return receive[0] * 256u + receive[1];
        }

        /// <summary>
        /// 选择一个目录或文件
        /// </summary>
        /// <param name="FileID">目录文件名</param>
        /// <returns>9000成功，其它失败</returns>
        public uint Card_SelectFileID(ushort FileID)
        {
            SCARD_IO_REQUEST pioSendRequest = new();
            pioSendRequest.dwProtocol = SCARD_PROTOCOL_T0; // SCARD_PROTOCOL_x; 
            pioSendRequest.cbPciLength = 8;

            // The file ID is split high byte first, so 0x1234 is sent as 0x12, 0x34.
            byte[] send = { 0x00, 0xA4, 0x02, 0x0C, 0x02, (byte)(FileID >> 8), (byte)FileID };
            byte[] receive = new byte[2];
            int receiveLength = receive.Length;

            uint lResult = 0;

            lResult = (uint)SCardTransmit(phCard, ref pioSendRequest,
                send, (uint)send.Length,
                IntPtr.Zero, receive, ref receiveLength);

            if (lResult != 0) return lResult;

            return receive[0] * 256u + receive[1];
        }

        /// <summary>
        /// 读取卡内物理序列号
        /// </summary>
        /// <returns>SW1SW2</returns>

        public uint Card_GetFullCardNumber(ref byte[] data_RX)
        {
            SCARD_IO_REQUEST pioSendRequest = new();
            pioSendRequest.dwProtocol = SCARD_PROTOCOL_T0; // SCARD_PROTOCOL_x; 
            pioSendRequest.cbPciLength = 8;

            // Le 0x12 asks for 18 data bytes, and the 20-byte buffer holds them plus the two
            // status bytes.
            byte[] send = { 0x00, 0xCA, 0x00, 0x45, 0x12 };
            // Array.Resize works on any incoming array, a null one included, so callers need not
            // size data_RX.
            Array.Resize(ref data_RX, 20);
            int receiveLength = data_RX.Length;

            uint lResult = 0;

            lResult = (uint)SCardTransmit(phCard, ref pioSendRequest,
                send, (uint)send.Length,
                IntPtr.Zero, data_RX, ref receiveLength);

            if (lResult != 0) return lResult;

            // The status word is the last two bytes actually received. receiveLength was updated by
            // SCardTransmit, and data_RX is then trimmed to the data alone.
            uint StatusWord = (uint)(data_RX[receiveLength - 1 - 1] * 256 + data_RX[receiveLength - 1]);
            // Trims the array to the data alone. For example, 20 bytes received leave 18 data
            // bytes, and a reply of only a status word leaves an empty array.
            Array.Resize(ref data_RX, receiveLength - 2);

            return StatusWord;
        }

        /// <summary>
        /// 获得16字节的随机数
        /// </summary>
        /// <returns>SW1SW2</returns>

        public uint Card_GetCHALLENGE(ref byte[] data_RX)
        {
            SCARD_IO_REQUEST pioSendRequest = new();
            pioSendRequest.dwProtocol = SCARD_PROTOCOL_T0; // SCARD_PROTOCOL_x; 
            pioSendRequest.cbPciLength = 8;

            // Le 0x10 asks for 16 bytes, so the buffer is 18 to also hold SW1 and SW2.
            byte[] send = { 0x00, 0x84, 0x00, 0x00, 0x10 };
            Array.Resize(ref data_RX, 18);
            int receiveLength = data_RX.Length;

            uint lResult = 0;

            lResult = (uint)SCardTransmit(phCard, ref pioSendRequest,
                send, (uint)send.Length,
                IntPtr.Zero, data_RX, ref receiveLength);

            if (lResult != 0) return lResult;

            // The status word is read from the last two bytes actually received, before the array
            // is trimmed.
            uint StatusWord = (uint)(data_RX[receiveLength - 1 - 1] * 256 + data_RX[receiveLength - 1]);
            Array.Resize(ref data_RX, receiveLength - 2);

            return StatusWord;
        }

        /// <summary>
        /// Fetches P3 bytes of response data held by the card. For example, P3 = 0x20 sizes the
        /// buffer to 34 and returns at most 32 data bytes.
        /// </summary>
        public uint Card_GetResponse(byte P3, ref byte[] data_RX)
        {
            SCARD_IO_REQUEST pioSendRequest = new();
            pioSendRequest.dwProtocol = SCARD_PROTOCOL_T0; // SCARD_PROTOCOL_x; 
            pioSendRequest.cbPciLength = 8;

            byte[] send = { 0x00, 0xC0, 0x00, 0x00, P3 };
            // P3 + 2 leaves room for the status word after the requested bytes.
            Array.Resize(ref data_RX, P3 + 2);
            int receiveLength = data_RX.Length;

            uint lResult = 0;

            lResult = (uint)SCardTransmit(phCard, ref pioSendRequest,
                send, (uint)send.Length,
                IntPtr.Zero, data_RX, ref receiveLength);

            if (lResult != 0) return lResult;

            uint StatusWord = (uint)(data_RX[receiveLength - 1 - 1] * 256 + data_RX[receiveLength - 1]);
            Array.Resize(ref data_RX, receiveLength - 2);

            return StatusWord;
        }

        /// <summary>
        /// MSE_SET
        /// </summary>
        /// <param name="KeyId">秘钥ID值</param>
        /// <returns>SW1SW2</returns>

        public uint Card_MseSet(byte[] KeyId)
        {
            SCARD_IO_REQUEST pioSendRequest = new();
            pioSendRequest.dwProtocol = SCARD_PROTOCOL_T0; // SCARD_PROTOCOL_x; 
            pioSendRequest.cbPciLength = 8;

            // A tag byte 0x83 and a length byte 0x10 come before KeyId, so Lc 0x12 (18) matches
            // only a 16-byte KeyId.
            byte[] send = { 0x00, 0x22, 0xC1, 0xB6, 0x12, 0x83, 0x10 };
            Array_Concat(ref send, ref KeyId);
            byte[] receive = new byte[2];
            int receiveLength = receive.Length;

            uint lResult = 0;

            lResult = (uint)SCardTransmit(phCard, ref pioSendRequest,
                send, (uint)send.Length,
                IntPtr.Zero, receive, ref receiveLength);

            if (lResult != 0) return lResult;

            return receive[0] * 256u + receive[1];
        }

        /// <summary>
        /// 双向认证
        /// </summary>
        /// <returns>SW1SW2</returns>

        public uint Card_MutualAuth(byte[] S_RND_CS)
        {
            SCARD_IO_REQUEST pioSendRequest = new();
            pioSendRequest.dwProtocol = SCARD_PROTOCOL_T0; // SCARD_PROTOCOL_x; 
            pioSendRequest.cbPciLength = 8;

            // Lc 0x50 declares 80 data bytes, so S_RND_CS is expected to be exactly 80 bytes long.
            byte[] send = { 0x00, 0x82, 0x00, 0x00, 0x50 };
            Array_Concat(ref send, ref S_RND_CS);
            byte[] receive = new byte[2];
            int receiveLength = receive.Length;

            uint lResult = 0;

            lResult = (uint)SCardTransmit(phCard, ref pioSendRequest,
                send, (uint)send.Length,
                IntPtr.Zero, receive, ref receiveLength);

            if (lResult != 0) return lResult;

            return receive[0] * 256u + receive[1];
        }

        /// <summary>
        /// Sends a certificate of any length in blocks of at most 255 bytes. It stops at the first
        /// PC/SC error or at the first status word other than 0x9000.
        /// </summary>
        public uint Card_VerifyCert(byte[] Cert)
        {
            SCARD_IO_REQUEST pioSendRequest = new();
            pioSendRequest.dwProtocol = SCARD_PROTOCOL_T0; // SCARD_PROTOCOL_x; 
            pioSendRequest.cbPciLength = 8;

            uint lResult = 0;

            byte[] receive = new byte[2];
            int receiveLength = receive.Length;
            // One scratch buffer is reused for every full block and is shrunk only for the last
            // block.
            byte[] part = new byte[0xFF];
            int DataLength = Cert.Length;

            // Uses strictly greater, so a 255-byte certificate goes as a single final block.
            // Example: 600 bytes give chained blocks from offsets 0 and 255, then a final 90-byte
            // block from offset 510.
            while (DataLength > 0xFF)
            {
                // Class byte 0x10 marks a block that more blocks follow, in ISO 7816-4 command
                // chaining. The final block below uses 0x00.
                byte[] send = { 0x10, 0x2A, 0x00, 0xAE, 0xFF };
                // Cert.Length - DataLength is the offset of the first byte not yet sent.
                Array.Copy(Cert, Cert.Length - DataLength, part, 0, 0xFF);
                Array_Concat(ref send, ref part);
                lResult = (uint)SCardTransmit(phCard, ref pioSendRequest,
                  send, (uint)send.Length,
                  IntPtr.Zero, receive, ref receiveLength);

                if (lResult != 0) return lResult;

                uint StatusWord = (uint)(receive[0] * 256 + receive[1]);
                if (StatusWord != 0x9000)
                {
                    return StatusWord;
                }

                DataLength = DataLength - 0xFF;
            }

            if (DataLength > 0)
            {
                byte[] send = { 0x00, 0x2A, 0x00, 0xAE, 0x00 };
                send[4] = (byte)DataLength;
                Array.Copy(Cert, Cert.Length - DataLength, part, 0, DataLength);
                // Shrinks part so that only the remaining bytes are appended after the header
                // whose Lc is DataLength.
                Array.Resize(ref part, DataLength);
                Array_Concat(ref send, ref part);

                lResult = (uint)SCardTransmit(phCard, ref pioSendRequest,
                  send, (uint)send.Length,
                  IntPtr.Zero, receive, ref receiveLength);

                if (lResult != 0) return lResult;

                uint StatusWord = (uint)(receive[0] * 256 + receive[1]);
                if (StatusWord != 0x9000)
                {
                    return StatusWord;
                }
            }

            // On success this returns status word 0x9000, like the other commands. An empty Cert
            // sends nothing and also returns 0x9000.
            return 0x9000;

        }

        /// <summary>
        /// 验证PIN码
        /// </summary>
        /// <param name="PIN">pin码8字节，小于8字节后面补F</param>
        /// <returns>SW1SW2</returns>
        public uint Card_VerifyPIN(byte[] PIN)
        {
            SCARD_IO_REQUEST pioSendRequest = new();
            pioSendRequest.dwProtocol = SCARD_PROTOCOL_T0; // SCARD_PROTOCOL_x; 
            pioSendRequest.cbPciLength = 8;

            // Lc is fixed at 8, so PIN must be padded to exactly 8 bytes, as the summary
            // describes.
            byte[] send = { 0x00, 0x20, 0x00, 0x00, 0x08 };
            byte[] receive = new byte[2];
            int receiveLength = receive.Length;

            uint lResult = 0;

            Array_Concat(ref send, ref PIN);

            lResult = (uint)SCardTransmit(phCard, ref pioSendRequest,
                send, (uint)send.Length,
                IntPtr.Zero, receive, ref receiveLength);
            if (lResult != 0) return lResult;

            return receive[0] * 256u + receive[1];
        }

        /// <summary>
        /// Sends the PUK and a new PIN in one command. Lc 0x10 (16) matches two 8-byte values.
        /// </summary>
        public uint Card_UnblockPIN(byte[] PIN, byte[] PUK)
        {
            SCARD_IO_REQUEST pioSendRequest = new();
            pioSendRequest.dwProtocol = SCARD_PROTOCOL_T0; // SCARD_PROTOCOL_x; 
            pioSendRequest.cbPciLength = 8;

            byte[] send = { 0x00, 0x2C, 0x00, 0x00, 0x10 };
            byte[] receive = new byte[2];
            int receiveLength = receive.Length;

            uint lResult = 0;

            // The order matters: the PUK is appended first and the PIN after it.
            Array_Concat(ref send, ref PUK);
            Array_Concat(ref send, ref PIN);

            lResult = (uint)SCardTransmit(phCard, ref pioSendRequest,
                send, (uint)send.Length,
                IntPtr.Zero, receive, ref receiveLength);
            if (lResult != 0) return lResult;

            return receive[0] * 256u + receive[1];
        }

        /// <summary>
        /// P1 and P2 are the high and low bytes of the file offset and P3 is the byte count. For
        /// example, P3 = 0xF0 sizes the buffer to 242.
        /// </summary>
        public uint Card_ReadBinary(byte P1, byte P2, byte P3, ref byte[] data_RX)
        {
            SCARD_IO_REQUEST pioSendRequest = new();
            pioSendRequest.dwProtocol = SCARD_PROTOCOL_T0; // SCARD_PROTOCOL_x; 
            pioSendRequest.cbPciLength = 8;

            uint lResult = 0;

            byte[] send = { 0x00, 0xB0, P1, P2, P3 };

            Array.Resize(ref data_RX, P3 + 2);
            int receiveLength = data_RX.Length;

            lResult = (uint)SCardTransmit(phCard, ref pioSendRequest,
                send, (uint)send.Length,
                IntPtr.Zero, data_RX, ref receiveLength);

            if (lResult != 0) return lResult;

            uint StatusWord = (uint)(data_RX[receiveLength - 1 - 1] * 256 + data_RX[receiveLength - 1]);
            // Trims to the bytes actually received minus the status word, which may be fewer than
            // P3 if the card returns less.
            Array.Resize(ref data_RX, receiveLength - 2);

            return StatusWord;
        }

        /// <summary>
        /// 大于0xFF字节的读取
        /// </summary>
        /// <param name="P1">起始偏移高字节</param>
        /// <param name="P2">起始偏移低字节</param>
        /// <param name="P3">读取长度</param>
        /// <param name="data_RX">读取到的数据</param>
        /// <returns>SW1SW2</returns>
        public uint Card_ReadBinary2B(byte P1, byte P2, int P3, ref byte[] data_RX)
        {
            // The block size is 0xF0 (240 bytes), and every block is read through Card_ReadBinary.
            byte[] buff = new byte[0xF0];
            uint lResult = 0;
            // Joins P1 and P2 into a 16-bit offset that is advanced after each block.
            int position = P1 * 256 + P2;
            // data_RX starts empty and grows by each block's data.
            Array.Resize(ref data_RX, 0);

            // Example: P1 = 0, P2 = 0 and P3 = 500 read 240 bytes at 0 and 240 at 240, then 20 at
            // 480, which is sent as P1 = 0x01, P2 = 0xE0.
            while (P3 >= 0xF0)
            {
                lResult = Card_ReadBinary((byte)(position / 256), (byte)(position % 256), 0xF0, ref buff);
                if (lResult != 0x9000)
                {
                    return lResult;
                }
                // buff has already been trimmed by Card_ReadBinary to the data received, so only
                // that data is appended.
                Array_Concat(ref data_RX, ref buff);
                position = position + 0xF0;
                P3 = P3 - 0xF0;
            }

            if (P3 > 0)
            {
                // Card_ReadBinary resizes buff again to P3 + 2, so earlier trimming does no harm.
                lResult = Card_ReadBinary((byte)(position / 256), (byte)(position % 256), (byte)P3, ref buff);
                if (lResult != 0x9000)
                {
                    return lResult;
                }
                Array_Concat(ref data_RX, ref buff);
            }

            // When P3 is zero or negative no command is sent, so 0 is returned rather than 0x9000.
            return lResult;
        }

        /// <summary>
        /// P3 is sent as Lc and must equal the length of data_TX. P1 and P2 are the file offset.
        /// </summary>
        public uint Card_UpdateBinary(byte P1, byte P2, byte P3, byte[] data_TX)
        {
            SCARD_IO_REQUEST pioSendRequest = new();
            pioSendRequest.dwProtocol = SCARD_PROTOCOL_T0; // SCARD_PROTOCOL_x; 
            pioSendRequest.cbPciLength = 8;

            uint lResult = 0;

            byte[] send = { 0x00, 0xD6, P1, P2, P3 };

            byte[] receive = new byte[2];
            int receiveLength = receive.Length;

            Array_Concat(ref send, ref data_TX);

            lResult = (uint)SCardTransmit(phCard, ref pioSendRequest,
                send, (uint)send.Length,
                IntPtr.Zero, receive, ref receiveLength);

            if (lResult != 0) return lResult;

            // The status word comes from the two bytes the card returned.
            uint StatusWord = (uint)(receive[receiveLength - 1 - 1] * 256 + receive[receiveLength - 1]);
            Array.Resize(ref receive, receiveLength - 2);

            return StatusWord;
        }

        /// <summary>
        /// Writes data_TX in 240-byte blocks through Card_UpdateBinary and returns the first status
        /// word other than 0x9000.
        /// </summary>
        public uint Card_UpdateBinary2B(byte P1, byte P2, int P3, byte[] data_TX)
        {
            byte[] buff = new byte[0xF0];
            uint lResult = 0;
            int position = P1 * 256 + P2;

            while (P3 >= 0xF0)
            {
                // position minus the start offset gives the matching index in data_TX. Example: a
                // start of 0x0100 with P3 = 300 writes data_TX[0..239] at 0x0100, then
                // data_TX[240..299] at 0x01F0.
                Array.Copy(data_TX, position - (P1 * 256 + P2), buff, 0, 0xF0);
                lResult = Card_UpdateBinary((byte)(position / 256), (byte)(position % 256), 0xF0, buff);
                if (lResult != 0x9000)
                {
                    return lResult;
                }
                position = position + 0xF0;
                P3 = P3 - 0xF0;
            }

            if (P3 > 0)
            {
                Array.Copy(data_TX, position - (P1 * 256 + P2), buff, 0, P3);
                // Shrinks the block so that exactly P3 bytes follow the header.
                Array.Resize(ref buff, P3);
                lResult = Card_UpdateBinary((byte)(position / 256), (byte)(position % 256), (byte)P3, buff);

                if (lResult != 0x9000)
                {
                    return lResult;
                }
            }

            // As in the read, a P3 of zero or less sends nothing and returns 0.
            return lResult;
        }

        /// <summary>
        /// Appends arr_B to the end of arr_A by resizing arr_A into a new, longer array, so {1, 2}
        /// plus {3} gives {1, 2, 3}, and arr_B is left as it is.
        /// </summary>
        private static void Array_Concat(ref byte[] arr_A, ref byte[] arr_B)
        {
            int iLast = arr_A.Length;
            Array.Resize(ref arr_A, arr_A.Length + arr_B.Length);

            for (int i = 0; i < arr_B.Length; i++)
            {
                arr_A[iLast] = arr_B[i];
                iLast++;
            }
        }
    }
}
