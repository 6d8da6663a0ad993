/*
 * Authenticates a tachograph card against a crypto module and reports card insertion and removal
 * to that module, sending each module command through a transport delegate supplied by the caller.
 * Requests are framed as a two-byte length, a command code and a payload, and replies are decoded
 * in the same shape. cCommands owns one cData and stores the decoded replies there (status, key
 * identifiers, certificates), so later steps read what earlier commands left behind. AuthCard
 * chains module commands with card operations into a mutual authentication, and EjectCard depends
 * on the status bytes left by the last status read. The file also holds a certificate buffer type
 * and a PIN dialog that pads digits to eight bytes.
 */
using System;
using System.IO;
using System.Text;
using SmartCardsCommands;

namespace Workshop
{
    public class cNKM
    {
        /// <summary>
        /// A single cData is created here and passed to cCommands, so each command writes its
        /// decoded output into the same object that AuthCard and EjectCard read through Data. Run
        /// is the transport that sends a framed request and replaces Rx with the raw reply.
        /// </summary>
        public cNKM(cCommands.Del Run)
        {
            Data = new cData();
            Commands = new cCommands(Data);
            Commands.Run = Run;
        }

        /// <summary>
        /// Holds the body of the 0x32 status reply: four status bytes followed by six expiration
        /// bytes, ten bytes in all.
        /// </summary>
        public class cNKM_Status
        {
            public byte NKM_Status_1;
            public byte NKM_Status_2;
            public byte NKM_Status_3;
            public byte NKM_Status_4;
            public byte[] NKM_Expiration_Date;

            /// <summary>
            /// A body shorter than four bytes makes ReadByte throw EndOfStreamException.
            /// ReadBytes(6) returns fewer bytes without throwing, so after a reply of, say, 7 bytes
            /// the expiration date is 3 bytes long.
            /// </summary>
            public void DeSerialize(byte[] Data)
            {
                using (MemoryStream MS = new MemoryStream(Data))
                {
                    using (BinaryReader BR = new BinaryReader(MS))
                    {
                        NKM_Status_1 = BR.ReadByte();
                        NKM_Status_2 = BR.ReadByte();
                        NKM_Status_3 = BR.ReadByte();
                        NKM_Status_4 = BR.ReadByte();
                        NKM_Expiration_Date = BR.ReadBytes(6);
                    }
                }
            }
        }

        /// <summary>
        /// Filled by command 0x4B. AuthCard offers these three identifiers to the card in field
        /// order until one is accepted.
        /// </summary>
        public class cNKM_ID_Keys
        {
            public byte[] NKM_ID_Key = new byte[16];
            public byte[] NKM_ID_Key_CA = new byte[16];
            public byte[] NKM_ID_Key_CA_Prev = new byte[16];
        }

        public class cCommands
        {
            private cData Data;
            /// <summary>
            /// Set only after a command succeeds at the transport level. A failed command leaves
            /// the previous value in place, and AuthCard branches on it right after 0x4A.
            /// </summary>
            public byte RxCod;
            public cCommands(cData Data)
            {
                this.Data = Data;
            }
            public Del Run;
            /// <summary>
            /// Zero means the exchange succeeded. Every command method returns any non-zero value
            /// unchanged and skips decoding.
            /// </summary>
            public delegate uint Del(byte[] Tx, ref byte[] Rx);
            /// <summary>
            /// One request/reply pair. TxData holds the payload until Serialize replaces it with
            /// the framed request. RxData holds the raw reply until DeSerialize replaces it with
            /// the reply body.
            /// </summary>
            public class cCommand
            {
                public byte TxCod;       
                public byte RxCod;
                public ushort RxLen;
                public byte[] TxData = new byte[0];
                public byte[] RxData = new byte[0];
                public cCommand(byte TxCod)
                {
                    this.TxCod = TxCod;
                }
                /// <summary>
                /// Frame layout is a little-endian ushort that counts the code byte plus the
                /// payload, then the code, then the payload. Example: a 3-byte payload with code
                /// 0x42 gives 04 00 42 p1 p2 p3. Calling this twice would frame the frame again, so
                /// RunCommand calls it exactly once.
                /// </summary>
                public void Serialize()
                {
                    using (MemoryStream MS = new MemoryStream())
                    {
                        using (BinaryWriter BW = new BinaryWriter(MS))
                        {
                            BW.Write((ushort)(1 + TxData.Length));
                            BW.Write(TxCod);
                            BW.Write(TxData);
                        }
                        // The writer is disposed first, which flushes it. MemoryStream.ToArray
                        // still returns the contents of a closed stream.
                        TxData = MS.ToArray();
                    }
                }
                /// <summary>
                /// Reads the length, the code, then length-1 body bytes. Example: 03 00 70 AA BB
                /// gives RxLen 3, RxCod 0x70 and RxData {AA, BB}. A length of 0 makes the count -1,
                /// and ReadBytes then throws ArgumentOutOfRangeException. A body shorter than
                /// declared is returned short.
                /// </summary>
                public void DeSerialize()
                {
                    using (MemoryStream MS = new MemoryStream(RxData))
                    {
                        using (BinaryReader BR = new BinaryReader(MS))
                        {
                            RxLen = BR.ReadUInt16();
                            RxCod = BR.ReadByte();
                            RxData = BR.ReadBytes(RxLen - 1);
                        }
                    }
                }
            }
            /// <summary>
            /// Order matters: the request is framed before Run sends it, and the reply is decoded
            /// only when Run returns zero. Callers therefore see Command.RxCod and Command.RxData
            /// as decoded values only on the zero path.
            /// </summary>
            private uint RunCommand(cCommand Command)
            {
                uint Result;
                Command.Serialize();
                cLog.ToFile(true, true, true, "Tx " + DateTime.Now.ToString("hh:mm:ss:fff") + " Запрашиваем НКМ: " + "0x" + Convert.ToString(Command.TxCod, 16));
                // Run replaces Command.RxData through the ref parameter with the raw framed reply,
                // which DeSerialize then reads.
                if ((Result = Run(Command.TxData, ref Command.RxData)) == 0)
                {
                    Command.DeSerialize();
                    cLog.ToFile(true, true, true, "Tx " + DateTime.Now.ToString("hh:mm:ss:fff") + " Команда выполнена: " + "0x" + Convert.ToString(Command.RxCod, 16));
                    return Result;
                }
                else
                {
                    // On this path DeSerialize has not run, so the logged RxCod is still the
                    // default 0 of the new command.
                    cLog.ToFile(true, true, true, "Tx " + DateTime.Now.ToString("hh:mm:ss:fff") + " Отказ выполнения: " + "0x" + Convert.ToString(Command.RxCod, 16));
                    return Result;
                }
            }
            /// <summary>
            /// Sends no payload (frame 01 00 32) and decodes the reply body into Data.NKM_Status,
            /// the status that EjectCard later tests.
            /// </summary>
            public uint tNKM_Get_Status_0x32()
            {
                cCommand Command = new cCommand(0x32); uint Result;
                if ((Result = RunCommand(Command)) != 0) return Result;
                Data.NKM_Status.DeSerialize(Command.RxData);
                RxCod = Command.RxCod;
                return Result;
            }
            /// <summary>
            /// Fills the shared record from the card's files, then sends that record's serialized
            /// bytes as the payload.
            /// </summary>
            public uint tNKM_Entering_Card_0x40(cCard Card)
            {
                cCommand Command = new cCommand(0x40); uint Result;
                Data.VuCardIDRecord.tPrepVuCardIDRecord_Entering_Card(Card);
                Command.TxData = Data.VuCardIDRecord.Serialize();
                if ((Result = RunCommand(Command)) != 0) return Result;
                RxCod = Command.RxCod;
                return Result;
            }
            /// <summary>
            /// Only the withdrawal time and odometer are refreshed. Every other field keeps what
            /// the last insertion prepared. Without a prior tPrepVuCardIDRecord_Entering_Card,
            /// cardIssuingAuthorityName is null and Serialize throws.
            /// </summary>
            public uint tNKM_Taking_Card_0x41(cCard Card)
            {
                cCommand Command = new cCommand(0x41); uint Result;
                Data.VuCardIDRecord.tPrepVuCardIDRecord_Taking_Card(Card);
                Command.TxData = Data.VuCardIDRecord.Serialize();
                if ((Result = RunCommand(Command)) != 0) return Result;
                RxCod = Command.RxCod;
                return Result;
            }
            struct CertificateCheckRequest
            {
                public cFullCardNumber FullCardNumber;
                public cT_Certificate_GOST Certificate_GOST;
            }
            /// <summary>
            /// BinaryWriter.Write(byte[]) writes raw bytes with no length prefix. The payload is
            /// the card number bytes, one type byte, then the whole certificate buffer, for example
            /// 2500 bytes if it was never replaced.
            /// </summary>
            static byte[] SerializeCertificateCheck(ref CertificateCheckRequest Request)
            {
                using (MemoryStream MS = new MemoryStream())
                {
                    using (BinaryWriter BW = new BinaryWriter(MS))
                    {
                        BW.Write(Request.FullCardNumber.Serialize());
                        BW.Write(Request.Certificate_GOST.Type);
                        BW.Write(Request.Certificate_GOST.CertificateGost);
                    }
                    return MS.ToArray();
                }
            }
            /// <summary>
            /// Skips the first body byte and reads the next six as the certificate expiry date. The
            /// struct holds a reference to the caller's certificate object, so the date lands in
            /// that object and not in a copy.
            /// </summary>
            static void DeSerializeCertificateCheck(byte[] Data, ref CertificateCheckRequest Request)
            {
                using (MemoryStream MS = new MemoryStream(Data))
                {
                    using (BinaryReader BR = new BinaryReader(MS))
                    {
                        BR.ReadByte();
                        Request.Certificate_GOST.Cert_ExpiredDate = BR.ReadBytes(6);
                    }
                }
            }
            /// <summary>
            /// On success, the caller's Certificate_GOST object receives the expiry date from the
            /// reply.
            /// </summary>
            public uint tNKM_Checking_Certificate_Card_0x42(cFullCardNumber FullCardNumber, cT_Certificate_GOST Certificate_GOST)
            {
                cCommand Command = new cCommand(0x42); uint Result; CertificateCheckRequest Request;
                Request.FullCardNumber = FullCardNumber;
                Request.Certificate_GOST = Certificate_GOST;
                Command.TxData = SerializeCertificateCheck(ref Request);
                if ((Result = RunCommand(Command)) != 0) return Result;
                DeSerializeCertificateCheck(Command.RxData, ref Request);
                RxCod = Command.RxCod;
                return Result;
            }
            struct CryptogramRequest
            {
                public cFullCardNumber FullCardNumber;
                public byte[] RNDCard;
            }
            static byte[] SerializeCryptogramRequest(ref CryptogramRequest Request)
            {
                using (MemoryStream MS = new MemoryStream())
                {
                    using (BinaryWriter BW = new BinaryWriter(MS))
                    {
                        BW.Write(Request.FullCardNumber.Serialize());
                        BW.Write(Request.RNDCard);
                    }
                    return MS.ToArray();
                }
            }
            /// <summary>
            /// Sends the card number followed by the card's challenge. The whole reply body comes
            /// back through S_RND_CS, and AuthCard hands it to MutualAuth.
            /// </summary>
            public uint tNKM_Getting_Cryptogram_0x43(cFullCardNumber FullCardNumber, byte[] RNDCard, ref byte[] S_RND_CS)
            {
                cCommand Command = new cCommand(0x43); uint Result; CryptogramRequest Request;
                Request.FullCardNumber = FullCardNumber;
                Request.RNDCard = RNDCard;
                Command.TxData = SerializeCryptogramRequest(ref Request);
                if ((Result = RunCommand(Command)) != 0) return Result;
                S_RND_CS = Command.RxData;
                RxCod = Command.RxCod;
                return Result;
            }
            struct CryptogramCheckRequest
            {
                public cFullCardNumber FullCardNumber;
                public byte[] T_Cryptogram;
            }
            static byte[] SerializeCryptogramCheck(ref CryptogramCheckRequest Request)
            {
                using (MemoryStream MS = new MemoryStream())
                {
                    using (BinaryWriter BW = new BinaryWriter(MS))
                    {
                        BW.Write(Request.FullCardNumber.Serialize());
                        BW.Write(Request.T_Cryptogram);
                    }
                    return MS.ToArray();
                }
            }
            /// <summary>
            /// Sends the card number and the card's response. Nothing in the reply beyond its code
            /// is read.
            /// </summary>
            public uint tNKM_Check_Cryptogram_Card_0x44(cFullCardNumber FullCardNumber, byte[] T_Cryptogram)
            {
                cCommand Command = new cCommand(0x44); uint Result; CryptogramCheckRequest Request;
                Request.FullCardNumber = FullCardNumber;
                Request.T_Cryptogram = T_Cryptogram;
                Command.TxData = SerializeCryptogramCheck(ref Request);
                if ((Result = RunCommand(Command)) != 0) return Result;
                RxCod = Command.RxCod;
                return Result;
            }
            /// <summary>
            /// Copies the whole reply body into Data.Certificate_GOST. The 2500-byte default buffer
            /// is replaced by an array of exactly the reply's length.
            /// </summary>
            private void DeSerializeCertificate(byte[] RxData)
            {
                using (MemoryStream MS = new MemoryStream(RxData))
                {
                    using (BinaryReader BR = new BinaryReader(MS))
                    {
                        Data.Certificate_GOST.DeSerialize(BR.ReadBytes(RxData.Length));
                    }
                }
            }
            private void DeSerializeCACertificate(byte[] RxData)
            {
                using (MemoryStream MS = new MemoryStream(RxData))
                {
                    using (BinaryReader BR = new BinaryReader(MS))
                    {
                        Data.CA_Certificate_GOST.DeSerialize(BR.ReadBytes(RxData.Length));
                    }
                }
            }
            /// <summary>
            /// The payload is the single Type byte of Data.Certificate_GOST, which is 1 as
            /// constructed in cData.
            /// </summary>
            public uint tNKM_Request_Certificate_0x49()
            {
                byte[] Serialize()
                {
                    using (MemoryStream MS = new MemoryStream())
                    {
                        using (BinaryWriter BW = new BinaryWriter(MS))
                        {
                            BW.Write(Data.Certificate_GOST.Type);
                        }
                        return MS.ToArray();
                    }
                }
                cCommand Command = new cCommand(0x49); uint Result;
                Command.TxData = Serialize();
                if ((Result = RunCommand(Command)) != 0) return Result;
                DeSerializeCertificate(Command.RxData);
                RxCod = Command.RxCod;
                return Result;
            }
            /// <summary>
            /// Uses the same code 0x49 as tNKM_Request_Certificate_0x49. Only the Type byte sent (0
            /// as constructed) and the object that receives the reply differ.
            /// </summary>
            public uint tNKM_Request_Certificate_CA_0x49()
            {
                byte[] Serialize()
                {
                    using (MemoryStream MS = new MemoryStream())
                    {
                        using (BinaryWriter BW = new BinaryWriter(MS))
                        {
                            BW.Write(Data.CA_Certificate_GOST.Type);
                        }
                        return MS.ToArray();
                    }
                }
                cCommand Command = new cCommand(0x49); uint Result;
                Command.TxData = Serialize();
                if ((Result = RunCommand(Command)) != 0) return Result;
                DeSerializeCACertificate(Command.RxData);
                RxCod = Command.RxCod;
                return Result;
            }
            struct KeyIdentifierRequest
            {
                public cFullCardNumber FullCardNumber;
                public byte Type;
                public byte[] CA_Key_Identifier;
            }
            static byte[] SerializeKeyIdentifier(ref KeyIdentifierRequest Request)
            {
                using (MemoryStream MS = new MemoryStream())
                {
                    using (BinaryWriter BW = new BinaryWriter(MS))
                    {
                        BW.Write(Request.FullCardNumber.Serialize());
                        BW.Write(Request.Type);
                        BW.Write(Request.CA_Key_Identifier);
                    }
                    return MS.ToArray();
                }
            }
            /// <summary>
            /// AuthCard calls this with type 128 and then reads RxCod to decide whether a CA
            /// certificate check is needed.
            /// </summary>
            public uint tNKM_Transfer_Key_Identifier_CA_Card_0x4A(cFullCardNumber FullCardNumber, byte Type, byte[] CA_Key_Identifier)
            {
                cCommand Command = new cCommand(0x4A); uint Result; KeyIdentifierRequest Request;
                Request.FullCardNumber = FullCardNumber;
                Request.Type = Type;
                Request.CA_Key_Identifier = CA_Key_Identifier;
                Command.TxData = SerializeKeyIdentifier(ref Request);
                if ((Result = RunCommand(Command)) != 0) return Result;
                RxCod = Command.RxCod;
                return Result;
            }
            public uint tNKM_Request_Key_IDs_NKM_0x4B()
            {
                // Reads the body as three consecutive 16-byte identifiers. A short body leaves the
                // later arrays shorter or empty, because ReadBytes stops at the end of the stream.
                void DeSerialize(byte[] RxData)
                {
                    using (MemoryStream MS = new MemoryStream(RxData))
                    {
                        using (BinaryReader BR = new BinaryReader(MS))
                        {
                            Data.NKM_ID_Keys.NKM_ID_Key = BR.ReadBytes(16);
                            Data.NKM_ID_Keys.NKM_ID_Key_CA = BR.ReadBytes(16);
                            Data.NKM_ID_Keys.NKM_ID_Key_CA_Prev = BR.ReadBytes(16);
                        }
                    }
                }
                cCommand Command = new cCommand(0x4B); uint Result;
                if ((Result = RunCommand(Command)) != 0) return Result;
                DeSerialize(Command.RxData);
                RxCod = Command.RxCod;
                return Result;
            }
        }
        public class cData
        {
            public cNKM_Status NKM_Status = new cNKM_Status();
            public cVuCardIDRecord VuCardIDRecord = new cVuCardIDRecord();
            /// <summary>
            /// The Type byte set here is what 0x49 sends to pick which certificate the module
            /// returns.
            /// </summary>
            public cT_Certificate_GOST CA_Certificate_GOST = new cT_Certificate_GOST(0); // ЦА КТ
            public cT_Certificate_GOST Certificate_GOST = new cT_Certificate_GOST(1); // Карта
            public cNKM_ID_Keys NKM_ID_Keys = new cNKM_ID_Keys();

            public class cVuCardIDRecord
            {
                #region Declarations

                public cCodeString cardIssuingAuthorityName;
                public DateTime cardExpiryDate;
                public DateTime cardInsertionTime;
                public byte cardSlotNumber;
                public DateTime cardWithdrawalTime;
                public byte manualInputFlag;
                public cCodeString RFU = new cCodeString(' ', 35);
                public cFullCardNumber FullCardNumber = new cFullCardNumber();
                public cUInt24 vehicleOdometerValueAtInsertion = new cUInt24();
                public cUInt24 vehicleOdometerValueAtWithdrawal = new cUInt24();
                public cPreviousVehicleInfo previousVehicleInfo = new cPreviousVehicleInfo();

                #endregion

                #region Methods

                /// <summary>
                /// Builds the insertion record. Identity comes from the card's files, and insertion
                /// time is the current UTC time. The withdrawal fields start at
                /// UNIXToDateTime(uint.MaxValue) and 16777215 (0xFFFFFF, the largest 24-bit value).
                /// </summary>
                public void tPrepVuCardIDRecord_Entering_Card(cCard Card)
                {
                    cardIssuingAuthorityName =
                        Card.Files.WorkshopFiles.EF_Ident_Data_0520.CardIdentification.cardIssuingAuthorityName;
                    FullCardNumber.cardType =
                        Card.Files.WorkshopFiles.EF_ApplicationIdentification_Data_0501.typeOfTachographCardId;
                    FullCardNumber.CardIssuingMemberState = Card.Files.WorkshopFiles.EF_Ident_Data_0520.CardIdentification
                        .CardIssuingMemberState;
                    FullCardNumber.cardNumber =
                        Card.Files.WorkshopFiles.EF_Ident_Data_0520.CardIdentification.cardNumber;
                    cardExpiryDate = Card.Files.WorkshopFiles.EF_Ident_Data_0520.CardIdentification.cardExpiryDate;
                    cardInsertionTime = DateTime.UtcNow;
                    vehicleOdometerValueAtInsertion.value = 0;
                    cardSlotNumber = 2;
                    cardWithdrawalTime = Tools.UNIXToDateTime(uint.MaxValue);
                    vehicleOdometerValueAtWithdrawal.value = 16777215;
                    // The condition reads the card type from Card.Files.FullCardNumber, not from
                    // the value just copied into FullCardNumber.cardType.
                    if (Card.Files.FullCardNumber.cardType == eEquipmentType.eET_DRIVERCARD ||
                        Card.Files.FullCardNumber.cardType == eEquipmentType.eET_WORKSHOPCARD)
                    {
                        // The newest vehicle record, chosen by vehiclePointerNewestRecord,
                        // overwrites the withdrawal time set above and fills previousVehicleInfo.
                        cardWithdrawalTime =
                            Card.Files.WorkshopFiles.EF_Vehicles_Used_0505
                                .cardVehicleRecords[
                                    Card.Files.WorkshopFiles.EF_Vehicles_Used_0505.vehiclePointerNewestRecord]
                                .vehicleLastUse;
                        previousVehicleInfo.cardWithdrawalTime =
                            Card.Files.WorkshopFiles.EF_Vehicles_Used_0505
                                .cardVehicleRecords[
                                    Card.Files.WorkshopFiles.EF_Vehicles_Used_0505.vehiclePointerNewestRecord]
                                .vehicleLastUse;
                        previousVehicleInfo.vehicleRegistrationIdentification =
                            Card.Files.WorkshopFiles.EF_Vehicles_Used_0505
                                .cardVehicleRecords[
                                    Card.Files.WorkshopFiles.EF_Vehicles_Used_0505.vehiclePointerNewestRecord]
                                .vehicleRegistration;
                    }

                    manualInputFlag = 0x00;
                }

                /// <summary>
                /// Changes only two fields and relies on the rest having been set for the same card
                /// by the insertion step.
                /// </summary>
                public void tPrepVuCardIDRecord_Taking_Card(cCard Card)
                {
                    cardWithdrawalTime = DateTime.UtcNow;
                    vehicleOdometerValueAtWithdrawal.value = 0;
                }

                #endregion

                #region Serializers

                /// <summary>
                /// The field order here is the wire layout. Dates go out as Tools.DateTimeToUNIX
                /// values, and the card number goes out as ASCII bytes with no length prefix, so
                /// its byte length equals the string length.
                /// </summary>
                public byte[] Serialize()
                {
                    using (MemoryStream MS = new MemoryStream())
                    {
                        using (BinaryWriter BW = new BinaryWriter(MS))
                        {
                            BW.Write(cardIssuingAuthorityName.Serialize());
                            BW.Write(RFU.Serialize());
                            BW.Write((byte) FullCardNumber.cardType);
                            BW.Write(FullCardNumber.CardIssuingMemberState);
                            BW.Write(Encoding.ASCII.GetBytes(FullCardNumber.cardNumber));
                            BW.Write(Tools.DateTimeToUNIX(cardExpiryDate));
                            BW.Write(Tools.DateTimeToUNIX(cardInsertionTime));
                            BW.Write(vehicleOdometerValueAtInsertion.Serialize());
                            BW.Write(cardSlotNumber);
                            BW.Write(Tools.DateTimeToUNIX(cardWithdrawalTime));
                            BW.Write(vehicleOdometerValueAtWithdrawal.Serialize());
                            BW.Write(previousVehicleInfo.vehicleRegistrationIdentification.Serialize());
                            BW.Write(Tools.DateTimeToUNIX(previousVehicleInfo.cardWithdrawalTime));
                            BW.Write(manualInputFlag);
                            return MS.ToArray();
                        }
                    }
                }

                #endregion
            }
        }
        public cCommands Commands;
        public cData Data;
        /// <summary>
        /// A caller gets 0 only when every step succeeds, because the final status read supplies
        /// the result. A non-zero result may be a transport value, a card status word, or a module
        /// reply code from the key-identifier branch.
        /// </summary>
        public uint AuthCard(cCard Card)
        {
            uint Result;
            // Reads the module status first, before the card is announced.
            if ((Result = Commands.tNKM_Get_Status_0x32()) != 0) return Result;
            if ((Result = Commands.tNKM_Entering_Card_0x40(Card)) != 0) return Result;
            // Announces the card with its CA key identifier from file C201 and type 128. The reply
            // code, stored in RxCod, chooses the branch below.
            if ((Result = Commands.tNKM_Transfer_Key_Identifier_CA_Card_0x4A(Card.Files.FullCardNumber, 128,
                Card.Files.EF_Key_Identificators_C201.CA_Key_Identifier)) != 0) return Result;
            // A reply of 0x70 adds a check of the CA certificate from file C208, and 0x00 skips
            // it. Any other code shows a message and returns that code as the result.
            if (Commands.RxCod == 0x70)
            {
                if ((Result = Commands.tNKM_Checking_Certificate_Card_0x42(Card.Files.FullCardNumber, Card.Files.EF_CA_Certificate_GOST_C208.Certificate_GOST)) != 0) return Result;
            }
            else if (Commands.RxCod == 0x00)
            {

            }
            else
            {
                System.Windows.Forms.MessageBox.Show("СКЗИ не принял идентификатор ключа Карты!"); return Commands.RxCod;
            }
            // The card's own certificate from file C200 is checked on every path that continues.
            if ((Result = Commands.tNKM_Checking_Certificate_Card_0x42(Card.Files.FullCardNumber, Card.Files.EF_Card_Certificate_GOST_C200.Certificate_GOST)) != 0) return Result;
            if ((Result = Commands.tNKM_Request_Key_IDs_NKM_0x4B()) != 0) return Result;
            // The card first tries the module's own identifier. If it refuses, the CA identifier
            // is tried, then the previous CA identifier. Refusing the first triggers the module
            // certificate upload below, and the CA certificate is uploaded first only when the CA
            // identifier is refused too.
            if (Card.MseSet(Data.NKM_ID_Keys.NKM_ID_Key) != 0x9000)
            {
                if ((Result = Card.MseSet(Data.NKM_ID_Keys.NKM_ID_Key_CA)) != 0x9000)
                {
                    if ((Result = Card.MseSet(Data.NKM_ID_Keys.NKM_ID_Key_CA_Prev)) != 0x9000)
                    {
                        // Result holds the status word from the last refused MseSet.
                        System.Windows.Forms.MessageBox.Show("идентификаторы СКЗИ не приняты Картой!"); return Result;
                    }
                    // Fetches the CA certificate, has the card verify it, then retries the CA
                    // identifier so the card can accept the module certificate next.
                    if ((Result = Commands.tNKM_Request_Certificate_CA_0x49()) != 0) return Result;
                    if ((Result = Card.VerifyCert(Data.CA_Certificate_GOST.CertificateGost)) != 0x9000) return Result;
                    if ((Result = Card.MseSet(Data.NKM_ID_Keys.NKM_ID_Key_CA)) != 0x9000) return Result;
                }
                // Fetches the module certificate, has the card verify it, then retries the module
                // identifier.
                if ((Result = Commands.tNKM_Request_Certificate_0x49()) != 0) return Result;
                if ((Result = Card.VerifyCert(Data.Certificate_GOST.CertificateGost)) != 0x9000) return Result;
                if ((Result = Card.MseSet(Data.NKM_ID_Keys.NKM_ID_Key)) != 0x9000) return Result;
            }
            // The card's challenge goes to the module (0x43), and the module's reply is sent back
            // to the card in MutualAuth.
            byte[] Challenge = new byte[0];
            if ((Result = Card.GetCHALLENGE(ref Challenge)) != 0x9000) return Result;
            byte[] S_RND_CS = new byte[0];
            if ((Result = Commands.tNKM_Getting_Cryptogram_0x43(Card.Files.FullCardNumber, Challenge, ref S_RND_CS)) != 0) return Result;
            Result = Card.MutualAuth(S_RND_CS);
            // A high byte of 0x61 is the ISO 7816-4 sign that more data is waiting, and its low
            // byte gives the length. Example: 0x6110 fetches 0x10 bytes. Any other status falls
            // back to asking for 6 bytes.
            if ((byte)(Result >> 8) == 0x61)
            {
                Result = Card.GetResponse((byte)Result, ref Challenge);
            }
            else
            {
                Result = Card.GetResponse(0x06, ref Challenge);
            }
            // Only 0x9000 proceeds. Challenge now holds the card's response, which 0x44 sends to
            // the module for checking.
            if (Result != 0x9000) return Result;
            if ((Result = Commands.tNKM_Check_Cryptogram_Card_0x44(Card.Files.FullCardNumber, Challenge)) != 0) return Result;
            // The final status read also refreshes NKM_Status, which EjectCard checks later.
            return Commands.tNKM_Get_Status_0x32();
        }
        /// <summary>
        /// Tests bit 5 of the fourth status byte (mask 0x20) from the last status read. Example:
        /// 0x25 &amp; 0x20 = 0x20 sends 0x41 and rereads status, while 0x05 returns 0 and sends
        /// nothing.
        /// </summary>
        public uint EjectCard(cCard Card)
        {
            uint Result = 0;
            if ((Data.NKM_Status.NKM_Status_4 & (0x01 << 5)) == (0x01 << 5))
            {
                if ((Result = Commands.tNKM_Taking_Card_0x41(Card)) != 0) return Result;
                return Commands.tNKM_Get_Status_0x32();
            }
            return Result;
        }
    }

    /// <summary>
    /// Type chooses which certificate 0x49 returns and is sent in the 0x42 payload. CertificateGost
    /// starts as 2500 zero bytes until DeSerialize replaces it.
    /// </summary>
    public class cT_Certificate_GOST
    {
        public byte Type;
        public ushort len;
        public byte[] CertificateGost = new byte[2500];
        public byte[] Cert_ExpiredDate = new byte[6];

        public cT_Certificate_GOST(byte Type)
        {
            this.Type = Type;
        }

        /// <summary>
        /// Writes only the certificate bytes, with no type or length.
        /// </summary>
        public byte[] Serialize()
        {
            using (MemoryStream MS = new MemoryStream())
            {
                using (BinaryWriter BW = new BinaryWriter(MS))
                {
                    BW.Write(CertificateGost);
                    return MS.ToArray();
                }
            }
        }

        /// <summary>
        /// Takes the whole input array as the certificate, so its length becomes the length of
        /// Data.
        /// </summary>
        public void DeSerialize(byte[] Data)
        {
            using (MemoryStream MS = new MemoryStream(Data))
            {
                using (BinaryReader BR = new BinaryReader(MS))
                {
                    CertificateGost = BR.ReadBytes(Data.Length);
                }
            }
        }
    }

    /// <summary>
    /// The PIN stays an empty array unless OK is pressed, so an empty result from GetPIN means the
    /// dialog was cancelled or closed.
    /// </summary>
    public class FormInputPIN
        : System.Windows.Forms.Form
    {
        public FormInputPIN()
        {
            this.InitializeComponent();
        }
        byte[] PIN = new byte[0];
        public byte[] GetPIN()
        {
            return this.PIN;
        }
        /// <summary>
        /// Pads to eight bytes with 0xFF, then overwrites from the start with the ASCII codes of
        /// the entered text. Example: "1234" gives 31 32 33 34 FF FF FF FF. The text box MaxLength
        /// of 8 keeps the index within the array.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            this.PIN = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };
            for (int i = 0; i < Encoding.ASCII.GetBytes(this.textBox_PIN.Text).Length; i++)
            {
                this.PIN[i] = Encoding.ASCII.GetBytes(this.textBox_PIN.Text)[i];
            }
            this.Close();
        }
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Marking any key other than a digit or backspace as handled stops it from reaching the
        /// text box.
        /// </summary>
        private void textBox_PIN_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (!Char.IsDigit(e.KeyChar) && e.KeyChar != (char)System.Windows.Forms.Keys.Back)
            {
                e.Handled = true;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormInputPIN));
            this.textBox_PIN = new System.Windows.Forms.TextBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox_PIN
            // 
            this.textBox_PIN.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.84615F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBox_PIN.Location = new System.Drawing.Point(29, 53);
            this.textBox_PIN.Margin = new System.Windows.Forms.Padding(2);
            this.textBox_PIN.MaxLength = 8;
            this.textBox_PIN.Name = "textBox_PIN";
            this.textBox_PIN.Size = new System.Drawing.Size(114, 28);
            this.textBox_PIN.TabIndex = 0;
            this.textBox_PIN.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_PIN_KeyPress);
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(178, 19);
            this.button_OK.Margin = new System.Windows.Forms.Padding(2);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(94, 38);
            this.button_OK.TabIndex = 1;
            this.button_OK.Text = "ОК";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(178, 82);
            this.button_Cancel.Margin = new System.Windows.Forms.Padding(2);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(94, 38);
            this.button_Cancel.TabIndex = 2;
            this.button_Cancel.Text = "Отмена";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // FormInputPIN
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(307, 141);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.textBox_PIN);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormInputPIN";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Введите ПИН карты";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it was created. The designer code above never
            // assigns it, so it stays null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private System.Windows.Forms.TextBox textBox_PIN;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
    }
}
