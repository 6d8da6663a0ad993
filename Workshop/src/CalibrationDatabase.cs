/*
 * Keeps a history of tachograph calibrations in two SQLite tables, one row per calibration and its
 * parameters. The constructor creates the DB folder and the schema before any other method can
 * run. StartCalibrationRecord inserts a row and returns its Id; the caller passes that Id to
 * FinishCalibrationRecord and WriteCalibrationParameter. The master card and SKZI updates find
 * their row by VIN instead, taking the highest Id stored for it. Every write apart from the insert
 * goes through Execute, which binds parameters from name, value pairs.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data.SQLite;

namespace Workshop
{
    /// <summary>
    /// The calibration history in a SQLite file under the application's DB folder: one record per
    /// calibration with its outcome, and the parameters written or read in it. Like the other
    /// databases, every public method opens its own connection, reports an error in a dialog and
    /// returns a fallback value (-1 or false) instead of throwing.
    /// </summary>
    public class CalibrationDatabase
    {
        /// <summary>
        /// Built once in the constructor; each method opens a new connection with it.
        /// </summary>
        private string connectionString;
        private string databasePath;

        public CalibrationDatabase()
        {
            // SQLite creates a missing database file on first open but not a missing folder, so
            // the folder is made here first.
            string dbFolder = Path.Combine(Application.StartupPath, "DB");
            if (!Directory.Exists(dbFolder))
            {
                Directory.CreateDirectory(dbFolder);
            }
            databasePath = Path.Combine(dbFolder, "CalibrationDB.db");
            connectionString = $"Data Source={databasePath};Version=3;";
            InitializeDatabase();
        }

        /// <summary>
        /// CREATE TABLE IF NOT EXISTS leaves an existing table as it is, so a column added to this
        /// schema only appears in newly created database files.
        /// </summary>
        private void InitializeDatabase()
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    // StartTime and FinishTime come from SQLite's CURRENT_TIMESTAMP, which is UTC
                    // text, while CalibrationTime holds whatever DateTime the caller passes,
                    // formatted without conversion. IsSuccess defaults to 0, so a record that is
                    // never finished reads as failed, with a null FinishTime.
                    var createTableQuery = @"
                        CREATE TABLE IF NOT EXISTS CalibrationRecords (
                            Id INTEGER PRIMARY KEY AUTOINCREMENT,
                            Vin TEXT,
                            WorkshopCode INTEGER,
                            CalibrationPurpose INTEGER,
                            WorkshopName TEXT,
                            WorkshopAddress TEXT,
                            Odometer INTEGER,
                            StartTime DATETIME DEFAULT CURRENT_TIMESTAMP,
                            FinishTime DATETIME,
                            IsSuccess INTEGER DEFAULT 0,
                            ResultMessage TEXT,
                            CalibrationTime DATETIME,
                            MasterCardNumber TEXT,
                            SkziNumber TEXT
                        );

                        CREATE TABLE IF NOT EXISTS CalibrationParameters (
                            Id INTEGER PRIMARY KEY AUTOINCREMENT,
                            CalibrationId INTEGER NOT NULL,
                            Name TEXT,
                            Identifier INTEGER,
                            Value TEXT,
                            FOREIGN KEY (CalibrationId) REFERENCES CalibrationRecords(Id) ON DELETE CASCADE
                        );

                        CREATE INDEX IF NOT EXISTS idx_calibration_vin ON CalibrationRecords(Vin);
                        CREATE INDEX IF NOT EXISTS idx_parameter_calibration ON CalibrationParameters(CalibrationId);
                    ";
                    using (var cmd = new SQLiteCommand(createTableQuery, conn))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // The constructor still completes after this dialog; later calls then fail in
                // their own catch blocks and return their fallback values.
                MessageBox.Show($"Ошибка инициализации базы данных калибровок: {ex.Message}", "Ошибка БД",
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens a history record for a calibration that is starting. Returns its Id, or -1.
        /// </summary>
        public int StartCalibrationRecord(string vin, int workshopCode, cVuCalibrationRecord.eCalibrationPurpose purpose,
            string workshopName, string workshopAddress, int odometer)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    // last_insert_rowid is tracked per connection, so running it in the same
                    // command and connection as the INSERT yields the Id of this row.
                    var insertQuery = @"
                        INSERT INTO CalibrationRecords (Vin, WorkshopCode, CalibrationPurpose, WorkshopName, WorkshopAddress, Odometer)
                        VALUES (@Vin, @WorkshopCode, @CalibrationPurpose, @WorkshopName, @WorkshopAddress, @Odometer);
                        SELECT last_insert_rowid();
                    ";
                    using (var cmd = new SQLiteCommand(insertQuery, conn))
                    {
                        // Null strings are stored as empty text rather than NULL.
                        cmd.Parameters.AddWithValue("@Vin", vin ?? string.Empty);
                        cmd.Parameters.AddWithValue("@WorkshopCode", workshopCode);
                        cmd.Parameters.AddWithValue("@CalibrationPurpose", (int)purpose);
                        cmd.Parameters.AddWithValue("@WorkshopName", workshopName ?? string.Empty);
                        cmd.Parameters.AddWithValue("@WorkshopAddress", workshopAddress ?? string.Empty);
                        cmd.Parameters.AddWithValue("@Odometer", odometer);
                        // The INSERT returns no rows, so ExecuteScalar yields the SELECT's value,
                        // a 64-bit number narrowed to int; for the third record ever inserted this
                        // is 3.
                        return Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка создания записи калибровки: {ex.Message}", "Ошибка БД",
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
                // AUTOINCREMENT Ids start at 1, so -1 cannot be mistaken for a real record.
                return -1;
            }
        }

        /// <summary>
        /// Closes a record with its outcome and message.
        /// </summary>
        public bool FinishCalibrationRecord(int calibrationId, bool isSuccess, string message)
        {
            // An unknown Id, such as -1 from a failed start, updates no row: this returns false
            // without any dialog, since nothing throws.
            return Execute(@"
                UPDATE CalibrationRecords
                SET FinishTime = CURRENT_TIMESTAMP, IsSuccess = @IsSuccess, ResultMessage = @Message
                WHERE Id = @Id",
                "@Id", calibrationId, "@IsSuccess", isSuccess ? 1 : 0, "@Message", message ?? string.Empty);
        }

        /// <summary>
        /// Stores one parameter of a record: its name, identifier and bytes in hex.
        /// </summary>
        public bool WriteCalibrationParameter(int calibrationId, cVuCalibrationRecord.Param param)
        {
            // Value holds the parameter's serialized bytes as hex text; Identifier holds the
            // parameter Id as an integer.
            return Execute(@"
                INSERT INTO CalibrationParameters (CalibrationId, Name, Identifier, Value)
                VALUES (@Id, @Name, @Identifier, @Value)",
                "@Id", calibrationId, "@Name", param.Name, "@Identifier", (int)param.Id, "@Value", Tools.HexToString(param.Serialize()));
        }

        /// <summary>
        /// Sets the master card number and the calibration time on the newest record of the VIN.
        /// </summary>
        public bool UpdateMasterCardNumber(string vin, DateTime calibrationTime, string masterCardNumber)
        {
            return UpdateNewestRecord("MasterCardNumber", vin, calibrationTime, masterCardNumber);
        }

        /// <summary>
        /// Sets the SKZI number and the calibration time on the newest record of the VIN.
        /// </summary>
        public bool UpdateSkziNumber(string vin, DateTime calibrationTime, string skziNumber)
        {
            return UpdateNewestRecord("SkziNumber", vin, calibrationTime, skziNumber);
        }

        /// <summary>
        /// Column names cannot be bound as parameters, so the column is placed straight into the
        /// SQL text; the two callers pass fixed names. When the VIN has no record, the subquery
        /// yields NULL, Id = NULL matches no row, and the result is false.
        /// </summary>
        private bool UpdateNewestRecord(string column, string vin, DateTime calibrationTime, string value)
        {
            return Execute($@"
                UPDATE CalibrationRecords
                SET {column} = @Value, CalibrationTime = @CalibrationTime
                WHERE Id = (SELECT MAX(Id) FROM CalibrationRecords WHERE Vin = @Vin)",
                "@Value", value ?? string.Empty, "@CalibrationTime", calibrationTime.ToString("yyyy-MM-dd HH:mm:ss"), "@Vin", vin ?? string.Empty);
        }

        /// <summary>
        /// Runs one statement with its parameters given as name, value pairs; true when a row
        /// changed.
        /// </summary>
        private bool Execute(string query, params object[] parameters)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand(query, conn))
                    {
                        // Parameters alternate, with the name at even indexes and the value after
                        // it; an odd count reads past the end, and the exception lands in the
                        // catch below, which returns false.
                        for (int i = 0; i < parameters.Length; i += 2)
                        {
                            cmd.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
                        }
                        // ExecuteNonQuery returns the number of rows changed, so an UPDATE that
                        // matches nothing gives false.
                        return cmd.ExecuteNonQuery() > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка записи в базу данных калибровок: {ex.Message}", "Ошибка БД",
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
}
