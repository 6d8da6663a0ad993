/*
 * Builds small DER files with BouncyCastle and feeds them to two readers.
 * BouncyCastleParserService picks fields by element type and length.
 * EnhancedBouncyCastleParserService also reads context-tagged elements when those heuristics find
 * nothing, and it looks for card and period times. Both readers must reject files that are too
 * small, not a SEQUENCE, or cut short, and the tests match the Russian substrings of the exception
 * messages. AnalyzeStructure's text dump is compared exactly, down to indentation and line
 * endings.
 */
using System;
using System.Linq;
using Org.BouncyCastle.Asn1;
using Workshop.Services;
using Xunit;

namespace Workshop.Tests
{
    /// <summary>The DDD readers on small DER files built here.</summary>
    public class DddParserTests
    {
        /// <summary>
        /// Both times fall on whole seconds in UTC, so they come back unchanged from
        /// GeneralizedTime and from UTCTime.
        /// </summary>
        private static readonly DateTime T1 = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);
        private static readonly DateTime T2 = new DateTime(2024, 6, 1, 12, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// 17 characters, the length the heuristic reader takes as a VIN.
        /// </summary>
        private const string Vin = "WDB9634031L123456";

        /// <summary>
        /// Every file is wrapped in an outer SEQUENCE.
        /// </summary>
        private static byte[] Der(params Asn1Encodable[] items) => new DerSequence(items).GetEncoded();
        /// <summary>
        /// With explicit tagging (true), the context tag [no] wraps the whole inner element, tag
        /// and length included.
        /// </summary>
        private static Asn1Encodable Tag(int no, Asn1Encodable inner) => new DerTaggedObject(true, no, inner);
        /// <summary>
        /// The string becomes the raw ASCII bytes of an OCTET STRING, with no string type the
        /// reader could use.
        /// </summary>
        private static DerOctetString Octets(string s) => new DerOctetString(System.Text.Encoding.ASCII.GetBytes(s));

        [Fact]
        public void ParseDDDFile_FillsFieldsByTypeAndLength()
        {
            // The outer INTEGER is the version. In the nested sequence, the 17-byte octets become
            // the VIN, the three UTF8 strings become registration, first name and last name in
            // that order, and the 16 octets become the card number as hex. Bytes i*17 for i =
            // 0..15 give 00, 11, …, FF, which is the expected string.
            byte[] file = Der(DerInteger.ValueOf(2), new DerSequence(
                Octets(Vin),
                new DerUtf8String("AB1234CD"), new DerUtf8String("Ivan"), new DerUtf8String("Petrov"),
                new DerOctetString(Enumerable.Range(0, 16).Select(i => (byte)(i * 17)).ToArray())));
            var data = new BouncyCastleParserService().ParseDDDFile(file);
            Assert.Equal((2, Vin, "AB1234CD"), (data.Version, data.Vehicle.VIN, data.Vehicle.RegistrationNumber));
            Assert.Equal(("Ivan", "Petrov"), (data.Driver.FirstName, data.Driver.LastName));
            Assert.Equal("00112233445566778899AABBCCDDEEFF", data.Driver.CardNumber);
        }

        [Fact]
        public void ParseDDDFile_RejectsShortTruncatedAndNonSequenceFiles()
        {
            var parser = new BouncyCastleParserService();
            // 49 zero bytes are below the size minimum. Assert.Throws<Exception> needs the exact
            // type Exception, not a subclass.
            Assert.Contains("слишком мал", Assert.Throws<Exception>(() => parser.ParseDDDFile(new byte[49])).Message);
            byte[] set = Der(Octets(Vin), Octets(Vin), Octets(Vin));
            // In DER, 0x31 is the SET tag, so the file keeps its contents but its outer element is
            // no longer a SEQUENCE.
            set[0] = 0x31;
            Assert.Contains("не начинается с ASN.1 SEQUENCE", Assert.Throws<Exception>(() => parser.ParseDDDFile(set)).Message);
            // Each octet string takes 19 bytes (tag, length, 17 bytes), so the file is 2 + 4·19 =
            // 78 bytes. Keeping 60 passes the size check while the header still promises 76
            // content bytes.
            byte[] cut = Der(Octets(Vin), Octets(Vin), Octets(Vin), Octets(Vin)).Take(60).ToArray();
            Assert.Contains("Файл обрезан", Assert.Throws<Exception>(() => parser.ParseDDDFile(cut)).Message);

            // The enhanced reader rejects them too.
            var enhanced = new EnhancedBouncyCastleParserService();
            Assert.Contains("слишком мал", Assert.Throws<Exception>(() => enhanced.ParseDDDFile(new byte[49])).Message);
            Assert.Contains("Файл обрезан", Assert.Throws<Exception>(() => enhanced.ParseDDDFile(cut)).Message);
        }

        [Fact]
        public void Enhanced_ReadsTaggedFields_WhenTheHeuristicsFindNothing()
        {
            // There is no leading INTEGER and no bare 17-byte octet string, so only the tags can
            // fill the fields: 1 is the version, 2 the VIN, 3 the registration, 5 the last name, 6
            // the first name and 7 the card number. UTF8, Printable and IA5 strings are all read
            // as text, and the unknown tag 42 is skipped.
            byte[] file = Der(
                Tag(1, DerInteger.ValueOf(7)), Tag(2, new DerUtf8String(Vin)), Tag(3, new DerPrintableString("A123BC77")),
                Tag(5, new DerUtf8String("Petrov")), Tag(6, new DerUtf8String("Ivan")),
                Tag(7, new DerIA5String("RUD0000000000001")), Tag(42, new DerUtf8String("ignored")));
            var data = new EnhancedBouncyCastleParserService().ParseDDDFile(file);
            Assert.Equal((7, Vin, "A123BC77"), (data.Version, data.Vehicle.VIN, data.Vehicle.RegistrationNumber));
            Assert.Equal(("Ivan", "Petrov", "RUD0000000000001"), (data.Driver.FirstName, data.Driver.LastName, data.Driver.CardNumber));
        }

        [Fact]
        public void Enhanced_FindsCardWithdrawalTime_AfterANormalParse()
        {
            // The base parse succeeds (INTEGER), and tag 10 sits in a nested sequence; the first one counts.
            byte[] file = Der(DerInteger.ValueOf(1), Octets(Vin),
                new DerSequence(new DerUtf8String("x"), Tag(10, new DerGeneralizedTime(T1)), Tag(10, new DerGeneralizedTime(T2))));
            // Tag 10 appears twice inside the nested sequence, and the expected withdrawal time is
            // the first one, T1.
            var data = new EnhancedBouncyCastleParserService().ParseDDDFile(file);
            Assert.Equal((1, Vin), (data.Version, data.Vehicle.VIN));
            Assert.Equal(T1, data.CardWithdrawalTime);
        }

        [Fact]
        public void TimesInTheFile_AreReadByAllReaders()
        {
            // Heuristic reader: the first GeneralizedTime in a nested sequence is the first use date.
            byte[] nested = Der(DerInteger.ValueOf(1), Octets(Vin), new DerSequence(new DerGeneralizedTime(T1), new DerGeneralizedTime(T2)));
            // Only the first of the two GeneralizedTimes becomes FirstUseDate.
            Assert.Equal(T1, new BouncyCastleParserService().ParseDDDFile(nested).Vehicle.FirstUseDate);
            // Times are printed as yyyy-MM-dd HH:mm:ss, indented two spaces for each level of
            // nesting.
            Assert.Contains("  GENERALIZED TIME: 2024-05-06 07:08:09", new BouncyCastleParserService().AnalyzeStructure(nested));

            // Tagged reader: GeneralizedTime and UTCTime.
            byte[] tagged = Der(Tag(4, new DerGeneralizedTime(T1)), Tag(8, new DerUtcTime(T2, 2049)), Tag(9, new DerGeneralizedTime(T2)),
                Tag(10, new DerUtcTime(T1, 2049)), Tag(3, new DerUtf8String("A123BC77")));
            // Tags 4, 8, 9 and 10 fill FirstUseDate, StartDate, EndDate and CardWithdrawalTime.
            // The UTCTime values are built with 2049 as the highest year a two-digit year may
            // stand for.
            var data = new EnhancedBouncyCastleParserService().ParseDDDFile(tagged);
            Assert.Equal((T1, T2, T2, T1), (data.Vehicle.FirstUseDate, data.StartDate, data.EndDate, data.CardWithdrawalTime));
        }

        [Fact]
        public void AnalyzeStructure_ListsTheTreeIndented()
        {
            var parser = new BouncyCastleParserService();
            // Each level adds two spaces. Sequences report their element count and octet strings
            // their byte count and hex, with a "Как текст" line one level deeper.
            string expected = "=== АНАЛИЗ СТРУКТУРЫ DDD-ФАЙЛА ===\nSEQUENCE (2 элементов):\n  INTEGER: 300\n  SEQUENCE (2 элементов):\n"
                + "    OCTET STRING (3 байт): 414243\n      Как текст: 'ABC'\n    UTF8 STRING: 'Иван'\n";
            // The expected text uses \n and is converted to Environment.NewLine, so it matches
            // whatever line ending AnalyzeStructure writes.
            Assert.Equal(expected.Replace("\n", Environment.NewLine),
                parser.AnalyzeStructure(Der(DerInteger.ValueOf(300), new DerSequence(Octets("ABC"), new DerUtf8String("Иван")))));
            // 0x30 0x05 announces five content bytes but only one follows. The analysis returns an
            // error text instead of throwing.
            Assert.Contains("Ошибка анализа", parser.AnalyzeStructure(new byte[] { 0x30, 0x05, 0x02 }));
        }
    }
}
