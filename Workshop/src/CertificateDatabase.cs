/*
 * Stores tachograph calibration certificate records in a local SQLite file and reads them back for
 * a Windows Forms front end. The constructor fixes the database file path and creates the table
 * and indexes, and every later method opens its own short-lived connection, runs one parameterized
 * statement, and closes it. The intended write sequence is SaveCertificateData, which returns the
 * new row id; that id is then passed to SaveCertificateWithError, UpdateCertificateData,
 * UpdateCertificateFilePaths or DeleteCertificate. The list queries return DataTables with Russian
 * column captions, ready to bind to a grid. Almost every method reports exceptions in a message
 * box and returns a neutral value (-1, false, null or an empty table) instead of throwing.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data.SQLite;
using System.Data;

namespace Workshop
{
    /// <summary>
    /// Holds no open connection between calls: the only state is the connection string and file
    /// path fixed by the constructor, so instances are cheap and several may point at the same
    /// file.
    /// </summary>
    public class CertificateDatabase
    {
        /// <summary>
        /// Built once from databasePath with Version=3, and reused to open a fresh SQLiteConnection
        /// in each method.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Absolute path to CertificateDB.db inside the DB folder next to the executable; kept only
        /// to build connectionString.
        /// </summary>
        private string databasePath;

        /// <summary>
        /// Needs Application.StartupPath, so the location follows wherever the executable runs
        /// from, not the current working directory. Creating the folder comes first because opening
        /// a SQLite connection can create a missing file but not a missing directory.
        /// </summary>
        public CertificateDatabase()
        {
            // Путь к базе данных в папке DB
            string dbFolder = Path.Combine(Application.StartupPath, "DB");
            
            // Создаем папку DB, если она не существует
            if (!Directory.Exists(dbFolder))
            {
                // Sits outside any try block, so a failure to create the folder (for example no
                // write access beside the executable) escapes the constructor as an exception,
                // unlike database errors, which InitializeDatabase only reports.
                Directory.CreateDirectory(dbFolder);
            }

            // With an empty StartupPath-based folder and no file yet, the first conn.Open below
            // creates an empty CertificateDB.db, which InitializeDatabase then fills with the
            // schema.
            databasePath = Path.Combine(dbFolder, "CertificateDB.db");
            connectionString = $"Data Source={databasePath};Version=3;";
            // Runs on every construction; the IF NOT EXISTS clauses make repeated runs harmless,
            // so no separate migration step exists.
            InitializeDatabase();
        }

        /// <summary>
        /// Creates the CertificateData table and its three indexes if they are absent. If the table
        /// already exists with other columns, CREATE TABLE IF NOT EXISTS leaves it untouched, so a
        /// changed column list here never reaches an existing file. Failures are shown in a message
        /// box and swallowed, so the object is still constructed and later calls report their own
        /// errors.
        /// </summary>
        private void InitializeDatabase()
        {
            try
            {
                // The using block closes and disposes the connection even when ExecuteNonQuery
                // throws, before the catch shows the message.
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    
                    // All order, customer, vehicle, tachograph and workshop fields are TEXT,
                    // including the dates and odometer reading, so values are stored exactly as
                    // the form supplied them and never parsed. RecordDateTime and
                    // CreationTimestamp both default to CURRENT_TIMESTAMP, which SQLite writes in
                    // UTC as text like "YYYY-MM-DD HH:MM:SS"; only CreationTimestamp is read back
                    // for sorting and date filtering. IsSuccess defaults to 1 and is set to 0 only
                    // by SaveCertificateWithError. The indexes back lookups by order number, exact
                    // serial-number search and the newest-first ordering.
                    var createTableQuery = @"
                        CREATE TABLE IF NOT EXISTS CertificateData (
                            Id INTEGER PRIMARY KEY AUTOINCREMENT,
                            RecordDateTime DATETIME DEFAULT CURRENT_TIMESTAMP,
                            
                            -- Основная информация о заказе
                            OrderNumber TEXT,
                            OrderMaster TEXT,
                            OrderDate TEXT,
                            OrderResponsible TEXT,
                            
                            -- Информация о заказчике
                            CustomerName TEXT,
                            CustomerAddress TEXT,
                            CustomerPhone TEXT,
                            
                            -- Информация о транспортном средстве
                            VehicleMark TEXT,
                            VehicleVin TEXT,
                            VehicleTyreMarking TEXT,
                            VehicleModel TEXT,
                            VehicleRegNumber TEXT,
                            VehicleOdometr TEXT,
                            
                            -- Информация о тахографе
                            TachographManufacture TEXT,
                            TachographSerialNumber TEXT,
                            TachographSkzi TEXT,
                            TachographModel TEXT,
                            TachographDateOfManufacture TEXT,
                            
                            -- Настройки тахографа
                            TachographSettingsW TEXT,
                            TachographSettingsK TEXT,
                            TachographSettingsL TEXT,
                            TachographSettingsNextCalibr TEXT,
                            
                            -- Результаты проверок
                            Inspection TEXT,
                            Manipulation TEXT,
                            
                            -- Дополнительная информация
                            SetupTable TEXT,
                            Note TEXT,
                            
                            -- Данные мастерской
                            WorkshopStigma TEXT,
                            WorkshopName TEXT,
                            WorkshopAddress TEXT,
                            WorkshopPhone TEXT,
                            
                            -- Пути к файлам
                            DocumentPath TEXT,
                            PdfPath TEXT,
                            
                            -- Статус
                            IsSuccess INTEGER DEFAULT 1,
                            ErrorMessage TEXT,
                            CreationTimestamp DATETIME DEFAULT CURRENT_TIMESTAMP
                        );
                        
                        CREATE INDEX IF NOT EXISTS idx_order_number ON CertificateData(OrderNumber);
                        CREATE INDEX IF NOT EXISTS idx_serial_number ON CertificateData(TachographSerialNumber);
                        CREATE INDEX IF NOT EXISTS idx_creation_date ON CertificateData(CreationTimestamp);
                    ";
                    
                    using (var cmd = new SQLiteCommand(createTableQuery, conn))
                    {
                        // System.Data.SQLite runs every statement in the command text in sequence,
                        // so the table and all three indexes are created by this single call.
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows the exception text to the user and returns normally; the caller cannot
                // tell from the constructor whether the schema exists.
                MessageBox.Show($"Ошибка инициализации базы данных сертификатов: {ex.Message}", "Ошибка БД", 
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Inserts one new record and returns its Id, or -1 if anything fails after a message box.
        /// Every null string property of certificateData and both null paths are stored as empty
        /// strings, so rows written here hold no NULLs in those columns, which is what lets
        /// SearchCertificates with an empty term match every row. A null certificateData itself
        /// throws on the first property read, which the catch turns into -1.
        /// </summary>
        public int SaveCertificateData(FormDocs.CertificateData certificateData, string documentPath = null, string pdfPath = null)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    
                    // IsSuccess is written as the literal 1, ErrorMessage is left NULL, and the
                    // two timestamp columns take their defaults. The trailing SELECT
                    // last_insert_rowid() returns the rowid of the most recent insert on this
                    // connection; because the connection was opened just for this call, that is
                    // always the row inserted by the statement above it.
                    var insertQuery = @"
                        INSERT INTO CertificateData 
                        (
                            OrderNumber, OrderMaster, OrderDate, OrderResponsible,
                            CustomerName, CustomerAddress, CustomerPhone,
                            VehicleMark, VehicleVin, VehicleTyreMarking, VehicleModel, 
                            VehicleRegNumber, VehicleOdometr,
                            TachographManufacture, TachographSerialNumber, TachographSkzi,
                            TachographModel, TachographDateOfManufacture,
                            TachographSettingsW, TachographSettingsK, TachographSettingsL,
                            TachographSettingsNextCalibr,
                            Inspection, Manipulation,
                            SetupTable, Note,
                            WorkshopStigma, WorkshopName, WorkshopAddress, WorkshopPhone,
                            DocumentPath, PdfPath,
                            IsSuccess
                        )
                        VALUES 
                        (
                            @OrderNumber, @OrderMaster, @OrderDate, @OrderResponsible,
                            @CustomerName, @CustomerAddress, @CustomerPhone,
                            @VehicleMark, @VehicleVin, @VehicleTyreMarking, @VehicleModel,
                            @VehicleRegNumber, @VehicleOdometr,
                            @TachographManufacture, @TachographSerialNumber, @TachographSkzi,
                            @TachographModel, @TachographDateOfManufacture,
                            @TachographSettingsW, @TachographSettingsK, @TachographSettingsL,
                            @TachographSettingsNextCalibr,
                            @Inspection, @Manipulation,
                            @SetupTable, @Note,
                            @WorkshopStigma, @WorkshopName, @WorkshopAddress, @WorkshopPhone,
                            @DocumentPath, @PdfPath,
                            1
                        );
                        
                        SELECT last_insert_rowid();
                    ";

                    using (var cmd = new SQLiteCommand(insertQuery, conn))
                    {
                        // The null-coalescing to string.Empty on each parameter ensures that a
                        // missing form value is stored as "" rather than NULL.
                        cmd.Parameters.AddWithValue("@OrderNumber", certificateData.OrderNumber ?? string.Empty);
                        cmd.Parameters.AddWithValue("@OrderMaster", certificateData.OrderMaster ?? string.Empty);
                        cmd.Parameters.AddWithValue("@OrderDate", certificateData.OrderDate ?? string.Empty);
                        cmd.Parameters.AddWithValue("@OrderResponsible", certificateData.OrderResponsible ?? string.Empty);
                        
                        cmd.Parameters.AddWithValue("@CustomerName", certificateData.CustomerName ?? string.Empty);
                        cmd.Parameters.AddWithValue("@CustomerAddress", certificateData.CustomerAddress ?? string.Empty);
                        cmd.Parameters.AddWithValue("@CustomerPhone", certificateData.CustomerPhone ?? string.Empty);
                        
                        cmd.Parameters.AddWithValue("@VehicleMark", certificateData.VehicleMark ?? string.Empty);
                        cmd.Parameters.AddWithValue("@VehicleVin", certificateData.VehicleVin ?? string.Empty);
                        cmd.Parameters.AddWithValue("@VehicleTyreMarking", certificateData.VehicleTyreMarking ?? string.Empty);
                        cmd.Parameters.AddWithValue("@VehicleModel", certificateData.VehicleModel ?? string.Empty);
                        cmd.Parameters.AddWithValue("@VehicleRegNumber", certificateData.VehicleRegNumber ?? string.Empty);
                        cmd.Parameters.AddWithValue("@VehicleOdometr", certificateData.VehicleOdometr ?? string.Empty);
                        
                        cmd.Parameters.AddWithValue("@TachographManufacture", certificateData.TachographManufacture ?? string.Empty);
                        cmd.Parameters.AddWithValue("@TachographSerialNumber", certificateData.TachographSerialNumber ?? string.Empty);
                        cmd.Parameters.AddWithValue("@TachographSkzi", certificateData.TachographSkzi ?? string.Empty);
                        cmd.Parameters.AddWithValue("@TachographModel", certificateData.TachographModel ?? string.Empty);
                        cmd.Parameters.AddWithValue("@TachographDateOfManufacture", certificateData.TachographDateOfManufacture ?? string.Empty);
                        
                        cmd.Parameters.AddWithValue("@TachographSettingsW", certificateData.TachographSettingsW ?? string.Empty);
                        cmd.Parameters.AddWithValue("@TachographSettingsK", certificateData.TachographSettingsK ?? string.Empty);
                        cmd.Parameters.AddWithValue("@TachographSettingsL", certificateData.TachographSettingsL ?? string.Empty);
                        cmd.Parameters.AddWithValue("@TachographSettingsNextCalibr", certificateData.TachographSettingsNextCalibr ?? string.Empty);
                        
                        cmd.Parameters.AddWithValue("@Inspection", certificateData.Inspection ?? string.Empty);
                        cmd.Parameters.AddWithValue("@Manipulation", certificateData.Manipulation ?? string.Empty);
                        
                        cmd.Parameters.AddWithValue("@SetupTable", certificateData.SetupTable ?? string.Empty);
                        cmd.Parameters.AddWithValue("@Note", certificateData.Note ?? string.Empty);
                        
                        cmd.Parameters.AddWithValue("@WorkshopStigma", certificateData.WorkshopStigma ?? string.Empty);
                        cmd.Parameters.AddWithValue("@WorkshopName", certificateData.WorkshopName ?? string.Empty);
                        cmd.Parameters.AddWithValue("@WorkshopAddress", certificateData.WorkshopAddress ?? string.Empty);
                        cmd.Parameters.AddWithValue("@WorkshopPhone", certificateData.WorkshopPhone ?? string.Empty);
                        
                        // The paths are optional here; when omitted they are stored as "" and can
                        // be filled in later by UpdateCertificateFilePaths once the files exist.
                        cmd.Parameters.AddWithValue("@DocumentPath", documentPath ?? string.Empty);
                        cmd.Parameters.AddWithValue("@PdfPath", pdfPath ?? string.Empty);
                        
                        // ExecuteScalar yields the first column of the first row from the first
                        // statement that returns rows, which is the SELECT, so the value is the
                        // new Id as a SQLite integer (Int64). Convert.ToInt32 narrows it; an Id
                        // above int.MaxValue would throw OverflowException and end in the catch
                        // with -1.
                        return Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка сохранения данных сертификата: {ex.Message}", "Ошибка БД", 
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The ids this table creates with AUTOINCREMENT start at 1, so -1 never names a
                // real row; passing it on to the update or delete methods changes nothing and they
                // return false.
                return -1;
            }
        }

        /// <summary>
        /// Marks an existing record as failed by setting IsSuccess to 0 and storing the message,
        /// with a null message stored as "". Returns true only when a row with that Id existed and
        /// was updated; an unknown Id and a database error both give false, the latter also with a
        /// message box.
        /// </summary>
        public bool SaveCertificateWithError(int certificateId, string errorMessage)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    
                    // Touches only the status columns, so all certificate fields, paths and
                    // timestamps of the row stay as they were.
                    var updateQuery = @"
                        UPDATE CertificateData 
                        SET IsSuccess = 0,
                            ErrorMessage = @ErrorMessage
                        WHERE Id = @Id
                    ";

                    using (var cmd = new SQLiteCommand(updateQuery, conn))
                    {
                        cmd.Parameters.AddWithValue("@Id", certificateId);
                        cmd.Parameters.AddWithValue("@ErrorMessage", errorMessage ?? string.Empty);
                        
                        // ExecuteNonQuery returns the number of rows changed; with Id as primary
                        // key that is 0 or 1.
                        return cmd.ExecuteNonQuery() > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка обновления статуса сертификата: {ex.Message}", "Ошибка БД", 
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Returns a summary of every record, newest CreationTimestamp first, for display in a
        /// list. On error it shows a message and returns an empty DataTable with no columns, so
        /// callers see the same result as an empty database apart from the message box.
        /// </summary>
        public DataTable GetAllCertificates()
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    
                    // The bracketed aliases become the DataTable column names and therefore the
                    // grid headers; Id keeps its plain name so a selected row can be passed to the
                    // by-Id methods. This is the only list query that includes IsSuccess, so only
                    // this view shows failed records as 0.
                    var selectQuery = @"
                        SELECT 
                            Id,
                            CreationTimestamp as [Дата создания],
                            OrderNumber as [Номер заказа],
                            OrderDate as [Дата заказа],
                            TachographSerialNumber as [Серийный номер тахографа],
                            VehicleRegNumber as [Гос. номер ТС],
                            VehicleMark as [Марка ТС],
                            VehicleModel as [Модель ТС],
                            OrderMaster as [Мастер],
                            OrderResponsible as [Ответственный],
                            IsSuccess as [Успешно]
                        FROM CertificateData 
                        ORDER BY CreationTimestamp DESC
                    ";
                    
                    using (var cmd = new SQLiteCommand(selectQuery, conn))
                    {
                        var dataTable = new DataTable();
                        using (var adapter = new SQLiteDataAdapter(cmd))
                        {
                            // Fill creates the DataTable's columns from the result set and adds
                            // one row per record; with no records the table has columns but no
                            // rows.
                            adapter.Fill(dataTable);
                        }
                        return dataTable;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка получения списка сертификатов: {ex.Message}", "Ошибка БД", 
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
                return new DataTable();
            }
        }

        /// <summary>
        /// Returns records whose serial number equals serialNumber exactly, newest first, with the
        /// same captions as GetAllCertificates but without the status column. There are no
        /// wildcards and the match is case-sensitive, since it uses = on TEXT with the default
        /// collation; use SearchCertificates for partial matches.
        /// </summary>
        public DataTable GetCertificatesBySerialNumber(string serialNumber)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    
                    // The WHERE on TachographSerialNumber can use idx_serial_number, created in
                    // InitializeDatabase.
                    var selectQuery = @"
                        SELECT 
                            Id,
                            CreationTimestamp as [Дата создания],
                            OrderNumber as [Номер заказа],
                            OrderDate as [Дата заказа],
                            TachographSerialNumber as [Серийный номер тахографа],
                            VehicleRegNumber as [Гос. номер ТС],
                            VehicleMark as [Марка ТС],
                            VehicleModel as [Модель ТС],
                            OrderMaster as [Мастер],
                            OrderResponsible as [Ответственный]
                        FROM CertificateData 
                        WHERE TachographSerialNumber = @SerialNumber
                        ORDER BY CreationTimestamp DESC
                    ";
                    
                    using (var cmd = new SQLiteCommand(selectQuery, conn))
                    {
                        // Bound as a parameter, so characters such as quotes or % in the serial
                        // number are compared literally and not treated as SQL or patterns.
                        cmd.Parameters.AddWithValue("@SerialNumber", serialNumber);
                        var dataTable = new DataTable();
                        using (var adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(dataTable);
                        }
                        return dataTable;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка получения сертификатов по серийному номеру: {ex.Message}", "Ошибка БД", 
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
                return new DataTable();
            }
        }

        /// <summary>
        /// Loads the full row, including Id, paths, status and both timestamps, as a DataRow from a
        /// one-row DataTable. Returns null when no row has that Id and also after an error, so the
        /// caller must check for null before reading columns.
        /// </summary>
        public DataRow GetCertificateById(int certificateId)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    
                    var selectQuery = @"SELECT * FROM CertificateData WHERE Id = @Id";
                    
                    using (var cmd = new SQLiteCommand(selectQuery, conn))
                    {
                        cmd.Parameters.AddWithValue("@Id", certificateId);
                        var dataTable = new DataTable();
                        using (var adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(dataTable);
                        }
                        // The returned row still belongs to the local DataTable, which stays
                        // reachable through row.Table after this method returns.
                        return dataTable.Rows.Count > 0 ? dataTable.Rows[0] : null;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка получения сертификата по ID: {ex.Message}", "Ошибка БД", 
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Maps one row back into the form's data object for re-editing or regenerating a document.
        /// Only the 30 content fields are copied; Id, paths, IsSuccess, ErrorMessage and the
        /// timestamps are not part of the result. Returns null both when the Id is not found and
        /// after an error.
        /// </summary>
        public FormDocs.CertificateData GetCertificateDataById(int certificateId)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    
                    var selectQuery = @"SELECT * FROM CertificateData WHERE Id = @Id";
                    
                    using (var cmd = new SQLiteCommand(selectQuery, conn))
                    {
                        cmd.Parameters.AddWithValue("@Id", certificateId);
                        using (var reader = cmd.ExecuteReader())
                        {
                            // With Id as primary key at most one row can match, so a single Read
                            // is enough; when it returns false, control falls through the using
                            // blocks to the final return null.
                            if (reader.Read())
                            {
                                // A NULL column comes back as DBNull.Value, whose ToString() is
                                // "", so each property ends up "" rather than null; the ?. and ??
                                // add nothing for columns that exist. A column name missing from
                                // the table would throw inside the reader and end in the catch.
                                return new FormDocs.CertificateData
                                {
                                    OrderNumber = reader["OrderNumber"]?.ToString() ?? string.Empty,
                                    OrderMaster = reader["OrderMaster"]?.ToString() ?? string.Empty,
                                    OrderDate = reader["OrderDate"]?.ToString() ?? string.Empty,
                                    OrderResponsible = reader["OrderResponsible"]?.ToString() ?? string.Empty,

                                    CustomerName = reader["CustomerName"]?.ToString() ?? string.Empty,
                                    CustomerAddress = reader["CustomerAddress"]?.ToString() ?? string.Empty,
                                    CustomerPhone = reader["CustomerPhone"]?.ToString() ?? string.Empty,

                                    VehicleMark = reader["VehicleMark"]?.ToString() ?? string.Empty,
                                    VehicleVin = reader["VehicleVin"]?.ToString() ?? string.Empty,
                                    VehicleTyreMarking = reader["VehicleTyreMarking"]?.ToString() ?? string.Empty,
                                    VehicleModel = reader["VehicleModel"]?.ToString() ?? string.Empty,
                                    VehicleRegNumber = reader["VehicleRegNumber"]?.ToString() ?? string.Empty,
                                    VehicleOdometr = reader["VehicleOdometr"]?.ToString() ?? string.Empty,

                                    TachographManufacture = reader["TachographManufacture"]?.ToString() ?? string.Empty,
                                    TachographSerialNumber = reader["TachographSerialNumber"]?.ToString() ?? string.Empty,
                                    TachographSkzi = reader["TachographSkzi"]?.ToString() ?? string.Empty,
                                    TachographModel = reader["TachographModel"]?.ToString() ?? string.Empty,
                                    TachographDateOfManufacture = reader["TachographDateOfManufacture"]?.ToString() ?? string.Empty,

                                    TachographSettingsW = reader["TachographSettingsW"]?.ToString() ?? string.Empty,
                                    TachographSettingsK = reader["TachographSettingsK"]?.ToString() ?? string.Empty,
                                    TachographSettingsL = reader["TachographSettingsL"]?.ToString() ?? string.Empty,
                                    TachographSettingsNextCalibr = reader["TachographSettingsNextCalibr"]?.ToString() ?? string.Empty,

                                    Inspection = reader["Inspection"]?.ToString() ?? string.Empty,
                                    Manipulation = reader["Manipulation"]?.ToString() ?? string.Empty,

                                    SetupTable = reader["SetupTable"]?.ToString() ?? string.Empty,
                                    Note = reader["Note"]?.ToString() ?? string.Empty,

                                    WorkshopStigma = reader["WorkshopStigma"]?.ToString() ?? string.Empty,
                                    WorkshopName = reader["WorkshopName"]?.ToString() ?? string.Empty,
                                    WorkshopAddress = reader["WorkshopAddress"]?.ToString() ?? string.Empty,
                                    WorkshopPhone = reader["WorkshopPhone"]?.ToString() ?? string.Empty
                                };
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка получения данных сертификата: {ex.Message}", "Ошибка БД", 
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Reached on a missing row and after the catch alike, which is why this method, unlike
            // the others, has no return inside the catch.
            return null;
        }

        /// <summary>
        /// Overwrites all 30 content columns of an existing record from certificateData, turning
        /// null properties into "". DocumentPath, PdfPath, IsSuccess, ErrorMessage and both
        /// timestamps are left as they are. Returns true only if a row with that Id was found; a
        /// null certificateData throws on the first property read and ends in the catch with false.
        /// </summary>
        public bool UpdateCertificateData(int certificateId, FormDocs.CertificateData certificateData)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    
                    // The SET list mirrors the INSERT column list of SaveCertificateData without
                    // the path and status columns; a new content column has to be added here, in
                    // the insert, in the read-back mapping and in the table definition to
                    // round-trip.
                    var updateQuery = @"
                        UPDATE CertificateData 
                        SET
                            OrderNumber = @OrderNumber,
                            OrderMaster = @OrderMaster,
                            OrderDate = @OrderDate,
                            OrderResponsible = @OrderResponsible,
                            CustomerName = @CustomerName,
                            CustomerAddress = @CustomerAddress,
                            CustomerPhone = @CustomerPhone,
                            VehicleMark = @VehicleMark,
                            VehicleVin = @VehicleVin,
                            VehicleTyreMarking = @VehicleTyreMarking,
                            VehicleModel = @VehicleModel,
                            VehicleRegNumber = @VehicleRegNumber,
                            VehicleOdometr = @VehicleOdometr,
                            TachographManufacture = @TachographManufacture,
                            TachographSerialNumber = @TachographSerialNumber,
                            TachographSkzi = @TachographSkzi,
                            TachographModel = @TachographModel,
                            TachographDateOfManufacture = @TachographDateOfManufacture,
                            TachographSettingsW = @TachographSettingsW,
                            TachographSettingsK = @TachographSettingsK,
                            TachographSettingsL = @TachographSettingsL,
                            TachographSettingsNextCalibr = @TachographSettingsNextCalibr,
                            Inspection = @Inspection,
                            Manipulation = @Manipulation,
                            SetupTable = @SetupTable,
                            Note = @Note,
                            WorkshopStigma = @WorkshopStigma,
                            WorkshopName = @WorkshopName,
                            WorkshopAddress = @WorkshopAddress,
                            WorkshopPhone = @WorkshopPhone
                        WHERE Id = @Id
                    ";

                    using (var cmd = new SQLiteCommand(updateQuery, conn))
                    {
                        // Parameter order does not matter here, since System.Data.SQLite binds
                        // named parameters by name; @Id is matched to the WHERE clause.
                        cmd.Parameters.AddWithValue("@Id", certificateId);
                        cmd.Parameters.AddWithValue("@OrderNumber", certificateData.OrderNumber ?? string.Empty);
                        cmd.Parameters.AddWithValue("@OrderMaster", certificateData.OrderMaster ?? string.Empty);
                        cmd.Parameters.AddWithValue("@OrderDate", certificateData.OrderDate ?? string.Empty);
                        cmd.Parameters.AddWithValue("@OrderResponsible", certificateData.OrderResponsible ?? string.Empty);
                        
                        cmd.Parameters.AddWithValue("@CustomerName", certificateData.CustomerName ?? string.Empty);
                        cmd.Parameters.AddWithValue("@CustomerAddress", certificateData.CustomerAddress ?? string.Empty);
                        cmd.Parameters.AddWithValue("@CustomerPhone", certificateData.CustomerPhone ?? string.Empty);
                        
                        cmd.Parameters.AddWithValue("@VehicleMark", certificateData.VehicleMark ?? string.Empty);
                        cmd.Parameters.AddWithValue("@VehicleVin", certificateData.VehicleVin ?? string.Empty);
                        cmd.Parameters.AddWithValue("@VehicleTyreMarking", certificateData.VehicleTyreMarking ?? string.Empty);
                        cmd.Parameters.AddWithValue("@VehicleModel", certificateData.VehicleModel ?? string.Empty);
                        cmd.Parameters.AddWithValue("@VehicleRegNumber", certificateData.VehicleRegNumber ?? string.Empty);
                        cmd.Parameters.AddWithValue("@VehicleOdometr", certificateData.VehicleOdometr ?? string.Empty);
                        
                        cmd.Parameters.AddWithValue("@TachographManufacture", certificateData.TachographManufacture ?? string.Empty);
                        cmd.Parameters.AddWithValue("@TachographSerialNumber", certificateData.TachographSerialNumber ?? string.Empty);
                        cmd.Parameters.AddWithValue("@TachographSkzi", certificateData.TachographSkzi ?? string.Empty);
                        cmd.Parameters.AddWithValue("@TachographModel", certificateData.TachographModel ?? string.Empty);
                        cmd.Parameters.AddWithValue("@TachographDateOfManufacture", certificateData.TachographDateOfManufacture ?? string.Empty);
                        
                        cmd.Parameters.AddWithValue("@TachographSettingsW", certificateData.TachographSettingsW ?? string.Empty);
                        cmd.Parameters.AddWithValue("@TachographSettingsK", certificateData.TachographSettingsK ?? string.Empty);
                        cmd.Parameters.AddWithValue("@TachographSettingsL", certificateData.TachographSettingsL ?? string.Empty);
                        cmd.Parameters.AddWithValue("@TachographSettingsNextCalibr", certificateData.TachographSettingsNextCalibr ?? string.Empty);
                        
                        cmd.Parameters.AddWithValue("@Inspection", certificateData.Inspection ?? string.Empty);
                        cmd.Parameters.AddWithValue("@Manipulation", certificateData.Manipulation ?? string.Empty);
                        
                        cmd.Parameters.AddWithValue("@SetupTable", certificateData.SetupTable ?? string.Empty);
                        cmd.Parameters.AddWithValue("@Note", certificateData.Note ?? string.Empty);
                        
                        cmd.Parameters.AddWithValue("@WorkshopStigma", certificateData.WorkshopStigma ?? string.Empty);
                        cmd.Parameters.AddWithValue("@WorkshopName", certificateData.WorkshopName ?? string.Empty);
                        cmd.Parameters.AddWithValue("@WorkshopAddress", certificateData.WorkshopAddress ?? string.Empty);
                        cmd.Parameters.AddWithValue("@WorkshopPhone", certificateData.WorkshopPhone ?? string.Empty);
                        
                        // 0 rows affected means no record had that Id; nothing is inserted in that
                        // case.
                        return cmd.ExecuteNonQuery() > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка обновления данных сертификата: {ex.Message}", "Ошибка БД", 
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Removes the record with that Id permanently. Returns true if a row was removed, false if
        /// none matched or an error occurred. With AUTOINCREMENT, a deleted Id is not handed out
        /// again by later inserts.
        /// </summary>
        public bool DeleteCertificate(int certificateId)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    
                    var deleteQuery = @"DELETE FROM CertificateData WHERE Id = @Id";
                    
                    using (var cmd = new SQLiteCommand(deleteQuery, conn))
                    {
                        cmd.Parameters.AddWithValue("@Id", certificateId);
                        // The row count distinguishes "deleted" from "did not exist", which both
                        // complete without an exception.
                        return cmd.ExecuteNonQuery() > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка удаления сертификата: {ex.Message}", "Ошибка БД", 
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Finds records where any of six columns contains searchText as a substring, newest first,
        /// with the same captions as the serial-number list. A null or empty searchText yields the
        /// pattern "%%", which matches every row whose searched columns are non-NULL; rows inserted
        /// by SaveCertificateData hold "" rather than NULL there, so all of them are returned.
        /// </summary>
        public DataTable SearchCertificates(string searchText)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    
                    // SQLite LIKE ignores case only for ASCII letters, so a search for "abc" finds
                    // "ABC", while Cyrillic text must match case exactly. A leading % prevents use
                    // of the indexes, so every search scans the whole table.
                    var selectQuery = @"
                        SELECT 
                            Id,
                            CreationTimestamp as [Дата создания],
                            OrderNumber as [Номер заказа],
                            OrderDate as [Дата заказа],
                            TachographSerialNumber as [Серийный номер тахографа],
                            VehicleRegNumber as [Гос. номер ТС],
                            VehicleMark as [Марка ТС],
                            VehicleModel as [Модель ТС],
                            OrderMaster as [Мастер],
                            OrderResponsible as [Ответственный]
                        FROM CertificateData 
                        WHERE 
                            OrderNumber LIKE @Search OR
                            TachographSerialNumber LIKE @Search OR
                            VehicleRegNumber LIKE @Search OR
                            VehicleVin LIKE @Search OR
                            OrderMaster LIKE @Search OR
                            CustomerName LIKE @Search
                        ORDER BY CreationTimestamp DESC
                    ";
                    
                    using (var cmd = new SQLiteCommand(selectQuery, conn))
                    {
                        // The text is wrapped in % on both sides; % or _ typed by the user are not
                        // escaped and act as wildcards themselves, so "12_4" matches "1234" as
                        // well as "12_4".
                        cmd.Parameters.AddWithValue("@Search", $"%{searchText}%");
                        var dataTable = new DataTable();
                        using (var adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(dataTable);
                        }
                        return dataTable;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка поиска сертификатов: {ex.Message}", "Ошибка БД", 
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
                return new DataTable();
            }
        }

        /// <summary>
        /// Returns records whose creation day lies within startDate to endDate inclusive, newest
        /// first. Only the calendar day of each argument is used; their time parts are dropped. If
        /// startDate is later than endDate, BETWEEN matches nothing and the table is empty.
        /// </summary>
        public DataTable GetCertificatesByDateRange(DateTime startDate, DateTime endDate)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    
                    // date() reduces both the stored timestamp and the parameters to YYYY-MM-DD,
                    // so a record created at 23:59:59 on the end day is still included, while one
                    // at 00:00:01 on the next day is not. CreationTimestamp is UTC from
                    // CURRENT_TIMESTAMP, so the day compared is the UTC day of creation, not the
                    // local one.
                    var selectQuery = @"
                        SELECT 
                            Id,
                            CreationTimestamp as [Дата создания],
                            OrderNumber as [Номер заказа],
                            OrderDate as [Дата заказа],
                            TachographSerialNumber as [Серийный номер тахографа],
                            VehicleRegNumber as [Гос. номер ТС],
                            VehicleMark as [Марка ТС],
                            VehicleModel as [Модель ТС],
                            OrderMaster as [Мастер],
                            OrderResponsible as [Ответственный]
                        FROM CertificateData 
                        WHERE date(CreationTimestamp) BETWEEN date(@StartDate) AND date(@EndDate)
                        ORDER BY CreationTimestamp DESC
                    ";
                    
                    using (var cmd = new SQLiteCommand(selectQuery, conn))
                    {
                        // Formatting as yyyy-MM-dd gives the text form that SQLite's date()
                        // accepts and that compares correctly against the stored timestamps.
                        cmd.Parameters.AddWithValue("@StartDate", startDate.ToString("yyyy-MM-dd"));
                        cmd.Parameters.AddWithValue("@EndDate", endDate.ToString("yyyy-MM-dd"));
                        var dataTable = new DataTable();
                        using (var adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(dataTable);
                        }
                        return dataTable;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка получения сертификатов по датам: {ex.Message}", "Ошибка БД", 
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
                return new DataTable();
            }
        }

        /// <summary>
        /// Records where the generated document and PDF were saved, typically after
        /// SaveCertificateData has returned the Id. Null paths are stored as "". The method returns
        /// nothing, so a missing Id passes silently: the UPDATE simply changes no row.
        /// </summary>
        public void UpdateCertificateFilePaths(int certificateId, string docPath, string pdfPath)
        {
            try
            {
                using (var conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    var query = @"
                        UPDATE CertificateData 
                        SET DocumentPath = @DocumentPath,
                            PdfPath = @PdfPath
                        WHERE Id = @Id
                    ";
                    
                    using (var cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@Id", certificateId);
                        cmd.Parameters.AddWithValue("@DocumentPath", docPath ?? string.Empty);
                        cmd.Parameters.AddWithValue("@PdfPath", pdfPath ?? string.Empty);
                        
                        // The affected-row count is ignored, unlike the other update methods, so
                        // callers cannot tell whether the Id existed.
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // The only method that reports errors to the console instead of a message box, so
                // in a windowed application a failure here is not visible to the user and the
                // caller continues as if the paths were saved.
                Console.WriteLine($"Ошибка обновления путей к файлам: {ex.Message}");
            }
        }
    }
}
