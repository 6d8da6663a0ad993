/*
 * Runs the heuristic parse first and, when it yields neither a version nor a VIN, walks the ASN.1
 * tree again, mapping tag numbers 1 to 10 onto fields of the same TachographData. A separate pass
 * then searches for tag 10 as the card withdrawal time. Both walks re-read the bytes from scratch
 * and swallow their errors, with getters returning zero, empty text or DateTime.MinValue, so a
 * partial result still comes back.
 */
using System;
using Org.BouncyCastle.Asn1;
using Workshop.Models;

namespace Workshop.Services
{
    /// <summary>
    /// Adds tagged-field parsing on top of the heuristic parser. A file that fails validation is
    /// rejected as in the base parser; other base failures are swallowed and the tag walk is
    /// tried instead.
    /// </summary>
    public class EnhancedBouncyCastleParserService : BouncyCastleParserService
    {
        /// <summary>
        /// Because the catch starts from a new TachographData, anything the base parse filled is
        /// discarded on that path, and ParseCardWithdrawalTime is not called, though tag 10 is
        /// still read by ParseTaggedObject.
        /// </summary>
        public override TachographData ParseDDDFile(byte[] fileData)
        {
            ValidateDDDFile(fileData);
            try
            {
                var baseresult = base.ParseDDDFile(fileData);

                // Если не удалось распарсить стандартным способом, пробуем улучшенный
                if (baseresult.Version == 0 && string.IsNullOrEmpty(baseresult.Vehicle.VIN))
                {
                    // Reached only when Version is 0 and VIN is empty; the tag walk then writes
                    // into this same object, so any tagged field overwrites what the heuristic
                    // pass stored.
                    baseresult = TryAlternativeParsing(fileData, baseresult);
                }

                // Попытка получить время изъятия карты
                ParseCardWithdrawalTime(fileData, baseresult);

                return baseresult;
            }
            catch (Exception)
            {
                // Fallback к базовому методу
                return TryAlternativeParsing(fileData, new TachographData());
            }
        }

        /// <summary>
        /// Re-reads the file; if the first object is not a sequence the cast throws, the error is
        /// swallowed and CardWithdrawalTime keeps its current value.
        /// </summary>
        private void ParseCardWithdrawalTime(byte[] fileData, TachographData data)
        {
            try
            {
                using (var asn1Stream = new Asn1InputStream(fileData))
                {
                    var asn1Object = (Asn1Sequence)asn1Stream.ReadObject();
                    FindCardWithdrawalTime(asn1Object, data);
                }
            }
            catch
            {
                // Игнорируем ошибки парсинга времени изъятия
            }
        }

        /// <summary>
        /// Stops at the first tag 10 inside a sequence, at any depth, and returns true once found.
        /// Tagged objects themselves are not descended into.
        /// </summary>
        private bool FindCardWithdrawalTime(Asn1Object asn1Object, TachographData result)
        {
            // Обработка различных типов ASN.1 объектов для поиска времени изъятия
            if (asn1Object is Asn1Sequence sequence)
            {
                for (int i = 0; i < sequence.Count; i++)
                {
                    var element = sequence[i];
                    if (element is Asn1TaggedObject tagged &&
                        tagged.TagNo == 10) // Предполагаемый тег для времени изъятия
                    {
                        // The search stops here even when GetDateValue returns DateTime.MinValue
                        // for a non-time payload, so a later valid tag 10 is never reached.
                        result.CardWithdrawalTime = GetDateValue(tagged);
                        return true;
                    }
                    else if (element is Asn1Encodable encodable)
                    {
                        if (FindCardWithdrawalTime(encodable.ToAsn1Object(), result)) return true;
                    }
                }
            }
            else if (asn1Object is Asn1Set set)
            {
                // A tag 10 sitting directly inside a set is not matched, because only the sequence
                // branch tests for tagged elements; set members are just recursed into.
                foreach (var element in set)
                {
                    if (element is Asn1Encodable encodable)
                    {
                        if (FindCardWithdrawalTime(encodable.ToAsn1Object(), result)) return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Fills and returns the same instance it is given; on a read or cast error it still
        /// returns that instance with whatever fields were set before the failure.
        /// </summary>
        private TachographData TryAlternativeParsing(byte[] fileData, TachographData existingData)
        {
            try
            {
                using (var asn1Stream = new Asn1InputStream(fileData))
                {
                    var asn1Object = (Asn1Sequence)asn1Stream.ReadObject();

                    // Рекурсивный поиск данных в структуре
                    ParseAsn1Structure(asn1Object, existingData);
                    return existingData;
                }
            }
            catch (Exception)
            {
                return existingData;
            }
        }

        /// <summary>
        /// Sequences and sets are descended into; each tagged object goes to ParseTaggedObject,
        /// which reads its payload without recursing, so tags nested inside a tagged object are not
        /// visited. Untagged primitives are ignored. Fields are overwritten as tags recur, so the
        /// last occurrence in document order wins.
        /// </summary>
        private void ParseAsn1Structure(Asn1Object asn1Object, TachographData result)
        {
            // Обработка различных типов ASN.1 объектов
            if (asn1Object is Asn1Sequence sequence)
            {
                foreach (var element in sequence)
                {
                    if (element is Asn1Encodable encodable)
                    {
                        ParseAsn1Structure(encodable.ToAsn1Object(), result);
                    }
                }
            }
            else if (asn1Object is Asn1TaggedObject taggedObject)
            {
                ParseTaggedObject(taggedObject, result);
            }
            else if (asn1Object is Asn1Set set)
            {
                foreach (var element in set)
                {
                    if (element is Asn1Encodable encodable)
                    {
                        ParseAsn1Structure(encodable.ToAsn1Object(), result);
                    }
                }
            }
        }

        /// <summary>
        /// Unlisted tag numbers are ignored. Each getter catches its own errors, so a payload of
        /// the wrong type sets the field to 0, an empty string or DateTime.MinValue rather than
        /// keeping the previous value.
        /// </summary>
        private void ParseTaggedObject(Asn1TaggedObject taggedObject, TachographData result)
        {
            try
            {
                switch (taggedObject.TagNo)
                {
                    case 1:
                        result.Version = GetIntegerValue(taggedObject);
                        break;
                    case 2:
                        result.Vehicle.VIN = GetStringValue(taggedObject);
                        break;
                    case 3:
                        result.Vehicle.RegistrationNumber = GetStringValue(taggedObject);
                        break;
                    case 4:
                        result.Vehicle.FirstUseDate = GetDateValue(taggedObject);
                        break;
                    case 5:
                        result.Driver.LastName = GetStringValue(taggedObject);
                        break;
                    case 6:
                        result.Driver.FirstName = GetStringValue(taggedObject);
                        break;
                    case 7:
                        result.Driver.CardNumber = GetStringValue(taggedObject);
                        break;
                    case 8:
                        result.StartDate = GetDateValue(taggedObject);
                        break;
                    case 9:
                        result.EndDate = GetDateValue(taggedObject);
                        break;
                    case 10:
                        result.CardWithdrawalTime = GetDateValue(taggedObject);
                        break;
                }
            }
            catch
            {
                // Игнорируем ошибки при разборе отдельных элементов
            }
        }

        private int GetIntegerValue(Asn1TaggedObject taggedObject)
        {
            try
            {
                // A payload that is not an integer makes GetInstance throw, which becomes 0, the
                // same value ParseDDDFile treats as no version.
                var obj = DerInteger.GetInstance(taggedObject.GetObject());
                if (obj != null)
                {
                    return obj.Value.IntValue;
                }
                return 0;
            }
            catch
            {
                return 0;
            }
        }

        private string GetStringValue(Asn1TaggedObject taggedObject)
        {
            try
            {
                var asn1Object = taggedObject.GetObject();

                // Обработка различных типов строк в ASN.1
                if (asn1Object is DerUtf8String utf8String)
                {
                    return utf8String.GetString();
                }
                else if (asn1Object is DerPrintableString printableString)
                {
                    return printableString.GetString();
                }
                else if (asn1Object is DerIA5String ia5String)
                {
                    return ia5String.GetString();
                }
                else
                {
                    // Any other payload type yields its ToString text, so a tagged octet string or
                    // number still produces a value whose format depends on its type.
                    return asn1Object.ToString();
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Accepts GeneralizedTime or UTCTime payloads. Any other type returns DateTime.MinValue,
        /// which equals the default DateTime, so callers cannot tell a missing date from an
        /// unreadable one.
        /// </summary>
        private DateTime GetDateValue(Asn1TaggedObject taggedObject)
        {
            try
            {
                var asn1Object = taggedObject.GetObject();

                if (asn1Object is Asn1GeneralizedTime generalizedTime)
                {
                    return generalizedTime.ToDateTime();
                }
                else if (asn1Object is Asn1UtcTime utcTime)
                {
                    return utcTime.ToDateTime();
                }
                else
                {
                    return DateTime.MinValue;
                }
            }
            catch
            {
                return DateTime.MinValue;
            }
        }
    }
}
