/*
 * Runs CertificateDatabase against its shared store and checks saving, reading back by id,
 * updating, searching, date-range queries, error marking, path updates and deletion. Each test
 * tags every value it writes, so it finds its own rows among rows that other tests or earlier runs
 * left behind. The id int.MaxValue stands for a row that does not exist: on it, updates and
 * deletes return false, getters return null and UpdateCertificateFilePaths does nothing.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace Workshop.Tests
{
    /// <summary>The certificate store, DB/CertificateDB.db, shared: each test uses its own unique values.</summary>
    public class CertificateDatabaseTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own db
        /// and tag.
        /// </summary>
        private readonly CertificateDatabase db = new CertificateDatabase();
        /// <summary>
        /// Format "N" gives 32 hex digits with no hyphens, and the first 10 make a suffix that rows
        /// from other tests will almost surely not share.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 10);

        /// <summary>
        /// Only the order number varies between calls, so two saved rows share VIN, registration,
        /// serial number, master and customer. CustomerPhone is left null.
        /// </summary>
        private FormDocs.CertificateData Data(string order) => new FormDocs.CertificateData
        {
            OrderNumber = order, OrderMaster = "Master " + tag, CustomerName = "Customer " + tag,
            VehicleVin = "VIN" + tag, VehicleRegNumber = "REG" + tag, TachographSerialNumber = "SN" + tag,
            TachographSettingsK = "8000", Note = "Note " + tag, WorkshopName = "Мастерская",
        };

        /// <summary>
        /// Convert.ToInt32 accepts whatever numeric type the table gives for Id.
        /// </summary>
        private static int[] Ids(DataTable t) => t.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["Id"])).ToArray();

        [Fact]
        public void Save_GetById_Update()
        {
            // Save returns the new row's id. The null third argument is the PDF path, which reads
            // back as "".
            int id = db.SaveCertificateData(Data("O-" + tag), "/docs/a.docx", null);
            Assert.True(id > 0);
            var data = db.GetCertificateDataById(id);
            // null is stored as an empty string
            Assert.Equal(("O-" + tag, "8000", "Мастерская", ""), (data.OrderNumber, data.TachographSettingsK, data.WorkshopName, data.CustomerPhone));

            var row = db.GetCertificateById(id);
            // A plain save marks the row successful (IsSuccess 1). Reading it through
            // Convert.ToInt64 keeps the test free of the column's CLR type.
            Assert.Equal(("/docs/a.docx", "", 1L), ((string)row["DocumentPath"], (string)row["PdfPath"], Convert.ToInt64(row["IsSuccess"])));

            data.TachographSettingsK = "8100";
            // A null Note must also come back as "" after an update, not only after a save.
            data.Note = null;
            Assert.True(db.UpdateCertificateData(id, data));
            var updated = db.GetCertificateDataById(id);
            Assert.Equal(("8100", "", "O-" + tag), (updated.TachographSettingsK, updated.Note, updated.OrderNumber));
            // Updating the data fields leaves the stored document path unchanged.
            Assert.Equal("/docs/a.docx", db.GetCertificateById(id)["DocumentPath"]);

            Assert.False(db.UpdateCertificateData(int.MaxValue, data));
            Assert.Null(db.GetCertificateDataById(int.MaxValue));
            Assert.Null(db.GetCertificateById(int.MaxValue));
        }

        [Fact]
        public void Search_MatchesOnlyTheListedFields_SerialNumberOnlyExactly()
        {
            int id = db.SaveCertificateData(Data("O-" + tag));
            int other = db.SaveCertificateData(Data("P-" + tag));
            // The search ignores case ("vin" and "customer" find "VIN" and "Customer"). Both rows
            // match these texts, so the test checks only that the first row is present.
            foreach (string text in new[] { "vin" + tag, "REG" + tag, "SN" + tag, "Master " + tag, "customer " + tag })
                Assert.Contains(id, Ids(db.SearchCertificates(text)));
            // The order number tells the two rows apart, so only the first row comes back.
            Assert.Equal(new[] { id }, Ids(db.SearchCertificates("O-" + tag)));
            // Note is not among the searched fields.
            Assert.Empty(Ids(db.SearchCertificates("Note " + tag)));

            // The order of the result is not fixed, so the ids are sorted before comparing.
            Assert.Equal(new[] { id, other }, Ids(db.GetCertificatesBySerialNumber("SN" + tag)).OrderBy(i => i));
            // The tag alone is part of the serial number "SN"+tag but finds nothing, because
            // serial numbers must match exactly.
            Assert.Empty(Ids(db.GetCertificatesBySerialNumber(tag)));
        }

        [Fact]
        public void DateRange_IsWholeUtcDaysInclusive()
        {
            int id = db.SaveCertificateData(Data("O-" + tag));
            // The date part of the stored creation time is the start of the day the row was
            // written.
            DateTime today = Convert.ToDateTime(db.GetCertificateById(id)["CreationTimestamp"]).Date;
            // From (today 23:00) lies after To (today 00:00), but both widen to the same whole
            // day, so the row is found.
            Assert.Contains(id, Ids(db.GetCertificatesByDateRange(today.AddHours(23), today)));
            Assert.DoesNotContain(id, Ids(db.GetCertificatesByDateRange(today.AddDays(1), today.AddDays(3))));
            // The bounds are not swapped: tomorrow to yesterday returns nothing.
            Assert.DoesNotContain(id, Ids(db.GetCertificatesByDateRange(today.AddDays(1), today.AddDays(-1))));
        }

        [Fact]
        public void SaveWithError_FilePaths_Delete()
        {
            int id = db.SaveCertificateData(Data("O-" + tag), "/docs/a.docx", "/docs/a.pdf");
            // An error clears IsSuccess and stores the message. An unknown id returns false.
            Assert.True(db.SaveCertificateWithError(id, "Word not found"));
            var row = db.GetCertificateById(id);
            Assert.Equal((0L, "Word not found"), (Convert.ToInt64(row["IsSuccess"]), (string)row["ErrorMessage"]));
            Assert.False(db.SaveCertificateWithError(int.MaxValue, "x"));

            db.UpdateCertificateFilePaths(id, "/docs/b.docx", null);
            row = db.GetCertificateById(id);
            // A null PDF path is stored as "", and other columns such as OrderNumber stay as they
            // were.
            Assert.Equal(("/docs/b.docx", "", "O-" + tag), ((string)row["DocumentPath"], (string)row["PdfPath"], (string)row["OrderNumber"]));
            db.UpdateCertificateFilePaths(int.MaxValue, "/x", "/y");   // no row: nothing happens, no error

            Assert.True(db.DeleteCertificate(id));
            Assert.Null(db.GetCertificateById(id));
            // A second delete of the same id finds no row and returns false.
            Assert.False(db.DeleteCertificate(id));
        }
    }
}
