/*
 * Extracts tachograph fields from an ASN.1 download file by guessing from value types and lengths
 * rather than tags. ParseDDDFile checks the header, reads the first top-level object and walks it:
 * top-level integers and octet strings are handled directly, nested sequences recursively, with
 * strings routed to length- and pattern-based helpers that fill the first empty matching field of
 * one shared TachographData. AnalyzeStructure reads the same bytes on its own and returns an
 * indented text dump.
 */
using System;
using System.Linq;
using System.Text;
using Org.BouncyCastle.Asn1;
using Workshop.Models;

namespace Workshop.Services
{
    public class BouncyCastleParserService
    {
        /// <summary>
        /// Throws on each failed check instead of returning false, so true only ever means success;
        /// the 50-byte minimum is checked before any byte is indexed.
        /// </summary>
        protected bool ValidateDDDFile(byte[] fileData)
        {
            if (fileData.Length < 50)
            {
                throw new Exception("Файл слишком мал для DDD формата");
            }

            if (fileData[0] != 0x30) // ASN.1 SEQUENCE
            {
                throw new Exception("Неверный формат: файл не начинается с ASN.1 SEQUENCE");
            }

            // The second byte is taken as the content length, so 0x40 (64) demands at least 66
            // bytes, counting the tag and length bytes; longer files pass.
            int expectedLength = fileData[1];
            if (fileData.Length < expectedLength + 2)
            {
                throw new Exception($"Файл обрезан. Ожидалось {expectedLength + 2} байт, получено {fileData.Length}");
            }

            return true;
        }

        /// <summary>
        /// Every failure, validation included, is rethrown as a plain Exception carrying only the
        /// inner message, losing the original type. Only the first top-level object is read.
        /// </summary>
        public virtual TachographData ParseDDDFile(byte[] fileData)
        {
            try
            {
                ValidateDDDFile(fileData);

                using (var asn1Stream = new Asn1InputStream(fileData))
                {
                    Asn1Object asn1Object = asn1Stream.ReadObject();
                    return ParseTachographData(asn1Object as Asn1Sequence);
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"Ошибка валидации файла: {ex.Message}");
            }
        }

        /// <summary>
        /// Walks only the direct children of the root sequence in order, so a later top-level
        /// integer or octet string overwrites an earlier one.
        /// </summary>
        private TachographData ParseTachographData(Asn1Sequence sequence)
        {
            var result = new TachographData();

            for (int i = 0; i < sequence.Count; i++)
            {
                Asn1Encodable element = sequence[i];

                if (element is DerInteger intElement)
                {
                    result.Version = intElement.IntValueExact;
                }
                else if (element is Asn1Sequence nestedSequence)
                {
                    TryParseNestedSequence(nestedSequence, result);
                }
                else if (element is DerOctetString octetString)
                {
                    // Unlike the nested path, a top-level octet string becomes the VIN whatever
                    // its length or content, replacing any VIN filled by an earlier nested
                    // sequence.
                    byte[] data = octetString.GetOctets();
                    // Пытаемся распознать VIN по данным
                    result.Vehicle.VIN = Encoding.UTF8.GetString(data);
                }
            }

            // Устанавливаем дату создания файла
            result.FileCreationTime = DateTime.Now;

            return result;
        }

        /// <summary>
        /// Recurses depth first through nested sequences into the same result, so element order in
        /// the file decides which value fills a field first; integers and tagged objects are
        /// skipped here.
        /// </summary>
        private void TryParseNestedSequence(Asn1Sequence sequence, TachographData result)
        {
            if (sequence.Count == 0)
                return;

            // Проверяем содержимое последовательности
            foreach (var element in sequence)
            {
                if (element is DerOctetString octetString)
                {
                    ParseOctetStringData(octetString, result);
                }
                else if (element is DerUtf8String utf8String)
                {
                    ParseUtf8StringData(utf8String, result);
                }
                else if (element is Asn1GeneralizedTime time)
                {
                    // Обрабатываем временные метки
                    if (result.Vehicle.FirstUseDate == DateTime.MinValue)
                    {
                        // Only the first GeneralizedTime met anywhere is kept: the field is
                        // written only while it still holds the DateTime.MinValue default.
                        result.Vehicle.FirstUseDate = time.ToDateTime();
                    }
                }
                else if (element is Asn1Sequence nestedSeq)
                {
                    TryParseNestedSequence(nestedSeq, result);
                }
            }
        }

        /// <summary>
        /// Length decides the field. Exactly 17 bytes are taken as VIN and 16 bytes as a card
        /// number, as text when printable and in hex otherwise; other lengths fill VIN first, then
        /// registration.
        /// </summary>
        private void ParseOctetStringData(DerOctetString octetString, TachographData result)
        {
            byte[] data = octetString.GetOctets();

            // Попытка распознать VIN (обычно 17 символов)
            if (data.Length == 17)
            {
                result.Vehicle.VIN = Encoding.UTF8.GetString(data);
            }
            // Попытка распознать номер карты (16 байт)
            else if (data.Length == 16)
            {
                string text = Encoding.UTF8.GetString(data);
                // Invalid UTF-8 decodes to replacement characters, which IsPrintable rejects, so
                // binary data is stored as uppercase hex, 32 characters for 16 bytes.
                result.Driver.CardNumber = IsPrintable(text) ? text : BitConverter.ToString(data).Replace("-", "");
            }
            else
            {
                try
                {
                    // Попробуем как строку
                    string possibleString = Encoding.UTF8.GetString(data);
                    // The length check counts decoded characters, not bytes. Once both VIN and
                    // registration are filled, further printable strings are dropped.
                    if (possibleString.Length > 2 && IsPrintable(possibleString))
                    {
                        // Определяем, что это - ФИО, номер или другое
                        if (string.IsNullOrEmpty(result.Vehicle.VIN))
                        {
                            result.Vehicle.VIN = possibleString;
                        }
                        else if (string.IsNullOrEmpty(result.Vehicle.RegistrationNumber))
                        {
                            result.Vehicle.RegistrationNumber = possibleString;
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Checks run in fixed priority, each only while its field is empty: registration, first
        /// name, last name. For example "AB1234CD" (8 chars, letters and digits) becomes the
        /// registration; a letters-only "Maria" then fills FirstName, and the next name-like string
        /// fills LastName. Strings with digits arriving later match nothing.
        /// </summary>
        private void ParseUtf8StringData(DerUtf8String utf8String, TachographData result)
        {
            string text = utf8String.GetString();

            // Эвристическое определение типа данных
            if (string.IsNullOrEmpty(result.Vehicle.RegistrationNumber) && text.Length <= 20 && IsVehicleRegistration(text))
            {
                result.Vehicle.RegistrationNumber = text;
            }
            else if (string.IsNullOrEmpty(result.Driver.FirstName) && IsName(text))
            {
                result.Driver.FirstName = text;
            }
            else if (string.IsNullOrEmpty(result.Driver.LastName) && IsName(text))
            {
                result.Driver.LastName = text;
            }
        }

        private bool IsPrintable(string text)
        {
            // Empty strings fail. "AB-12" passes, while "A+B" fails because '+' is a symbol rather
            // than punctuation.
            return !string.IsNullOrEmpty(text) && text.All(c => char.IsLetterOrDigit(c) || char.IsPunctuation(c) || char.IsWhiteSpace(c));
        }

        /// <summary>
        /// Accepts 6 to 12 characters with at least one letter and one digit; spaces or dashes in
        /// between are allowed.
        /// </summary>
        private bool IsVehicleRegistration(string text)
        {
            // Номера транспортных средств обычно содержат буквы и цифры
            return text.Length >= 6 && text.Length <= 12 &&
                   text.Any(char.IsLetter) && text.Any(char.IsDigit);
        }

        /// <summary>
        /// Accepts 2 to 50 characters of letters, hyphens and spaces only; Cyrillic counts as
        /// letters, while any digit or dot rejects.
        /// </summary>
        private bool IsName(string text)
        {
            // Имена обычно содержат только буквы
            return text.Length >= 2 && text.Length <= 50 &&
                   text.All(c => char.IsLetter(c) || c == '-' || c == ' ');
        }

        // Метод для детального анализа структуры файла
        public string AnalyzeStructure(byte[] fileData)
        {
            // Skips ValidateDDDFile and never throws: a read error is appended, so the text may
            // end with partial output then the error line.
            var analysis = new StringBuilder();
            analysis.AppendLine("=== АНАЛИЗ СТРУКТУРЫ DDD-ФАЙЛА ===");

            try
            {
                using (var asn1Stream = new Asn1InputStream(fileData))
                {
                    Asn1Object asn1Object = asn1Stream.ReadObject();
                    AnalyzeAsn1Object(asn1Object, analysis, 0);
                }
            }
            catch (Exception ex)
            {
                analysis.AppendLine($"Ошибка анализа: {ex.Message}");
            }

            return analysis.ToString();
        }

        /// <summary>
        /// Indents two spaces per depth level. Only sequences are descended into; sets, tagged
        /// objects and other types print as one line of type name and ToString text.
        /// </summary>
        private void AnalyzeAsn1Object(Asn1Encodable obj, StringBuilder sb, int depth)
        {
            string indent = new string(' ', depth * 2);

            if (obj is Asn1Sequence sequence)
            {
                sb.AppendLine($"{indent}SEQUENCE ({sequence.Count} элементов):");
                for (int i = 0; i < sequence.Count; i++)
                {
                    Asn1Encodable element = sequence[i];
                    AnalyzeAsn1Object(element, sb, depth + 1);
                }
            }
            else if (obj is DerOctetString octetString)
            {
                byte[] data = octetString.GetOctets();
                string hex = Org.BouncyCastle.Utilities.Encoders.Hex.ToHexString(data);
                sb.AppendLine($"{indent}OCTET STRING ({data.Length} байт): {hex}");

                // Попытка преобразовать в строку
                try
                {
                    string text = Encoding.UTF8.GetString(data);
                    if (IsPrintable(text))
                    {
                        sb.AppendLine($"{indent}  Как текст: '{text}'");
                    }
                }
                catch { }
            }
            else if (obj is DerUtf8String utf8String)
            {
                sb.AppendLine($"{indent}UTF8 STRING: '{utf8String.GetString()}'");
            }
            else if (obj is DerInteger integer)
            {
                sb.AppendLine($"{indent}INTEGER: {integer.Value}");
            }
            else if (obj is Asn1GeneralizedTime time)
            {
                sb.AppendLine($"{indent}GENERALIZED TIME: {time.ToDateTime():yyyy-MM-dd HH:mm:ss}");
            }
            else
            {
                sb.AppendLine($"{indent}{obj.GetType().Name}: {obj}");
            }
        }
    }
}
