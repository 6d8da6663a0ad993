/*
 * Stores vehicle makers and their models in a local SQLite file and gives the rest of the program
 * create, read, update, delete and search operations over them. Construction fixes the file path,
 * creates both tables if they are absent and then fills them from VehicleData's built-in list when
 * the maker table is empty; ResetToDefault clears both tables and refills them from that same
 * list. Each database operation opens its own short-lived connection from the shared connection
 * string, so no connection is held between calls. Model rows pass through one mapping method, with
 * the gear ratio array kept as comma-joined text, and most failures are shown in a message box and
 * returned as a sentinel value rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using Workshop.Can;

namespace Workshop
{
    /// <summary>
    /// Owns one SQLite database file for its lifetime. Callers see errors as message boxes plus
    /// return values such as -1, false, null or an empty collection, so the class must be used
    /// where a Windows Forms message box can be shown.
    /// </summary>
    public class VehicleDatabase
    {
        /// <summary>
        /// Built once in the constructor and reused by every method. It sets no foreign key option,
        /// so foreign keys stay off unless a statement turns them on for its own connection, as
        /// DeleteManufacturer does.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Either the caller's path or the default file under the application's DB folder; only
        /// read while building the connection string.
        /// </summary>
        private string databasePath;

        /// <summary>
        /// The order matters: the connection string must exist before InitializeDatabase, and the
        /// tables must exist before SeedDataIfEmpty counts makers. Passing null or an empty string
        /// selects the default location.
        /// </summary>
        public VehicleDatabase(string dbPath = null)
        {
            if (string.IsNullOrEmpty(dbPath))
            {
                // Default location is a DB folder beside the executable. It is created here
                // because SQLite creates a missing database file but not a missing folder.
                string dbDir = Path.Combine(Application.StartupPath, "DB");
                if (!Directory.Exists(dbDir))
                {
                    Directory.CreateDirectory(dbDir);
                }
                databasePath = Path.Combine(dbDir, "VehicleDB.db");
            }
            else
            {
                databasePath = dbPath;
            }

            // Version=3 selects the SQLite 3 file format. The path goes into the string unquoted
            // as given.
            connectionString = $"Data Source={databasePath};Version=3;";
            // Errors inside these two calls are caught and shown, not thrown, so the constructor
            // always finishes and returns an object even when the file could not be prepared.
            InitializeDatabase();
            SeedDataIfEmpty();
        }

        /// <summary>
        /// Creates both tables with IF NOT EXISTS, so running it against an existing file changes
        /// nothing and keeps stored rows. It does not alter tables that already exist with a
        /// different column set.
        /// </summary>
        private void InitializeDatabase()
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();

                    // Id INTEGER PRIMARY KEY is SQLite's rowid alias, so inserts without an Id get
                    // the next free number. The UNIQUE name rule makes AddManufacturer and
                    // UpdateManufacturer fail on a name that is already taken.
                    string createManufacturersTable = @"
                        CREATE TABLE IF NOT EXISTS Manufacturers (
                            Id INTEGER PRIMARY KEY,
                            Name TEXT UNIQUE NOT NULL,
                            CreatedAt DATETIME DEFAULT CURRENT_TIMESTAMP
                        );
                    ";

                    // The column defaults only apply when an insert leaves the column out; both
                    // inserts in this class list every column, so the defaults do not apply to
                    // their rows. UNIQUE(ManufacturerId, Name) allows the same model name under
                    // different makers but not twice under one. SpeedRatioPrimaryShaft holds
                    // integers joined with commas, such as "5,3,1".
                    string createModelsTable = @"
                        CREATE TABLE IF NOT EXISTS Models (
                            Id INTEGER PRIMARY KEY,
                            Name TEXT NOT NULL,
                            ManufacturerId INTEGER NOT NULL,
                            TCO1priority INTEGER DEFAULT 3,
                            TCO1variant INTEGER DEFAULT 3,
                            TCO1period INTEGER DEFAULT 1,
                            DiagVar INTEGER DEFAULT 0,
                            CanSpeed INTEGER DEFAULT 1,
                            Protocol INTEGER DEFAULT 0,
                            SpeedRatioPrimaryShaft TEXT,
                            CreatedAt DATETIME DEFAULT CURRENT_TIMESTAMP,
                            FOREIGN KEY (ManufacturerId) REFERENCES Manufacturers(Id) ON DELETE CASCADE,
                            UNIQUE(ManufacturerId, Name)
                        );
                    ";

                    // Manufacturers is created first because Models declares a reference to it.
                    using (SQLiteCommand cmd = new SQLiteCommand(createManufacturersTable, conn))
                    {
                        cmd.ExecuteNonQuery();
                    }

                    using (SQLiteCommand cmd = new SQLiteCommand(createModelsTable, conn))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // Only reports the failure; the constructor goes on to seeding regardless.
                MessageBox.Show($"Ошибка инициализации базы данных: {ex.Message}", "Ошибка БД", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Seeds only when the Manufacturers table holds zero rows. A file with makers but no
        /// models is left as it is, and an empty file gets the full built-in list once.
        /// </summary>
        private void SeedDataIfEmpty()
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();

                    string countQuery = "SELECT COUNT(*) FROM Manufacturers";
                    using (SQLiteCommand cmd = new SQLiteCommand(countQuery, conn))
                    {
                        // COUNT(*) comes back from SQLite as a 64-bit integer boxed in object,
                        // hence the conversion.
                        int count = Convert.ToInt32(cmd.ExecuteScalar());

                        if (count == 0)
                        {
                            // AddStaticData throws on failure, and that exception lands in the
                            // catch below, so the user sees this method's message wrapping the
                            // seeding error text.
                            AddStaticData();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка при проверке данных: {ex.Message}", "Ошибка БД", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the built-in makers and models in one transaction on its own connection, so
        /// either the whole list is stored or, after rollback, none of it. Callers must handle the
        /// exception it throws; SeedDataIfEmpty and ResetToDefault both do.
        /// </summary>
        private void AddStaticData()
        {
            List<Manufacturer> staticManufacturers = VehicleData.GetStaticManufacturers();

            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();

                using (var transaction = conn.BeginTransaction())
                {
                    try
                    {
                        // Each maker is written before its models so the models can carry that
                        // maker's Id.
                        foreach (var manufacturer in staticManufacturers)
                        {
                            // The maker keeps the Id from the built-in list, so model rows can
                            // point at it directly. OR REPLACE means a row that already has this
                            // Id or this Name is removed and replaced rather than causing a
                            // constraint error.
                            string manufacturerInsert = @"
                                INSERT OR REPLACE INTO Manufacturers (Id, Name) 
                                VALUES (@Id, @Name);
                            ";

                            using (SQLiteCommand cmd = new SQLiteCommand(manufacturerInsert, conn, transaction))
                            {
                                // AddWithValue infers the SQLite type from the .NET value, here an
                                // integer Id and a text Name.
                                cmd.Parameters.AddWithValue("@Id", manufacturer.Id);
                                cmd.Parameters.AddWithValue("@Name", manufacturer.Name);
                                cmd.ExecuteNonQuery();
                            }

                            foreach (var model in manufacturer.Models)
                            {
                                // A null ratio array is stored as an empty string;
                                // CreateModelFromReader turns that back into an empty array. For
                                // example, ratios {4, 2} become "4,2".
                                string speedRatioStr = model.SpeedRatioPrimaryShaft != null
                                    ? string.Join(",", model.SpeedRatioPrimaryShaft)
                                    : string.Empty;

                                // Built-in model ids only count within their maker, so the
                                // database gives each model its own Id.
                                string modelInsert = @"
                                    INSERT OR REPLACE INTO Models 
                                    (Name, ManufacturerId, TCO1priority, TCO1variant, 
                                     TCO1period, DiagVar, CanSpeed, Protocol, SpeedRatioPrimaryShaft) 
                                    VALUES (@Name, @ManufacturerId, @TCO1priority, @TCO1variant,
                                            @TCO1period, @DiagVar, @CanSpeed, @Protocol, @SpeedRatioPrimaryShaft);
                                ";

                                using (SQLiteCommand cmd = new SQLiteCommand(modelInsert, conn, transaction))
                                {
                                    cmd.Parameters.AddWithValue("@Name", model.Name);
                                    // Takes the Id of the maker being looped over, not any
                                    // ManufacturerId held on the model object, so each built-in
                                    // model lands under the maker that lists it.
                                    cmd.Parameters.AddWithValue("@ManufacturerId", manufacturer.Id);
                                    cmd.Parameters.AddWithValue("@TCO1priority", model.TCO1priority);
                                    cmd.Parameters.AddWithValue("@TCO1variant", model.TCO1variant);
                                    // The enum values are stored as their integer values;
                                    // CreateModelFromReader casts them back to the same enum
                                    // types.
                                    cmd.Parameters.AddWithValue("@TCO1period", (int)model.TCO1period);
                                    cmd.Parameters.AddWithValue("@DiagVar", model.DiagVar);
                                    cmd.Parameters.AddWithValue("@CanSpeed", (int)model.CanSpeed);
                                    cmd.Parameters.AddWithValue("@Protocol", (int)model.Protocol);
                                    cmd.Parameters.AddWithValue("@SpeedRatioPrimaryShaft", speedRatioStr);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }

                        // Commit runs only once every maker and model insert has succeeded.
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        // The rollback comes first so nothing partial stays; the original
                        // exception is kept as the inner exception of the new one.
                        throw new Exception($"Ошибка добавления данных по умолчанию: {ex.Message}", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the new maker's Id, or -1 when the insert fails, for example because the name
        /// already exists under the UNIQUE rule. A null name breaks the NOT NULL rule and also
        /// gives -1.
        /// </summary>
        public int AddManufacturer(string name)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();

                    // last_insert_rowid is read in the same command and therefore on the same
                    // connection as the insert, so it returns the row this call just added.
                    string query = @"
                        INSERT INTO Manufacturers (Name) 
                        VALUES (@Name);
                        SELECT last_insert_rowid();
                    ";

                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@Name", name);
                        // ExecuteScalar returns the first column of the first row the command
                        // produces, which here is the result of the SELECT.
                        return Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка добавления производителя: {ex.Message}", "Ошибка БД", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
        }

        /// <summary>
        /// Returns true only when a row with this Id existed and was changed. An unknown Id gives
        /// false with no message; a clash with another maker's name gives a message and false.
        /// </summary>
        public bool UpdateManufacturer(int id, string name)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();

                    string query = @"
                        UPDATE Manufacturers 
                        SET Name = @Name 
                        WHERE Id = @Id
                    ";

                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@Id", id);
                        cmd.Parameters.AddWithValue("@Name", name);

                        return cmd.ExecuteNonQuery() > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка обновления производителя: {ex.Message}", "Ошибка БД", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Returns true when a maker row was removed, false when the Id was not found or the
        /// command failed.
        /// </summary>
        public bool DeleteManufacturer(int id)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();

                    // Models of this maker are removed by ON DELETE CASCADE, which SQLite applies
                    // only with foreign key enforcement switched on for the connection.
                    string query = "PRAGMA foreign_keys = ON; DELETE FROM Manufacturers WHERE Id = @Id";

                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@Id", id);

                        return cmd.ExecuteNonQuery() > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка удаления производителя: {ex.Message}", "Ошибка БД", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Loads only the maker row. Models is set to an empty list rather than null, so callers
        /// can iterate it without a null check; GetManufacturerWithModels fills it.
        /// </summary>
        public Manufacturer GetManufacturer(int id)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();

                    string query = "SELECT * FROM Manufacturers WHERE Id = @Id";

                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@Id", id);

                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                return new Manufacturer
                                {
                                    Id = Convert.ToInt32(reader["Id"]),
                                    Name = reader["Name"].ToString(),
                                    Models = new List<Model>()
                                };
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка получения производителя: {ex.Message}", "Ошибка БД", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Reached both when no row matches and after an error, so callers get null in either
            // case.
            return null;
        }

        /// <summary>
        /// Returns makers sorted by name with empty model lists. On an error the makers read before
        /// the failure are still returned, after the message box.
        /// </summary>
        public List<Manufacturer> GetAllManufacturers()
        {
            List<Manufacturer> manufacturers = new List<Manufacturer>();

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();

                    // SQLite's default text comparison is byte-wise, so the ORDER BY Name puts
                    // upper-case names before lower-case ones.
                    string query = "SELECT * FROM Manufacturers ORDER BY Name";

                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            manufacturers.Add(new Manufacturer
                            {
                                Id = Convert.ToInt32(reader["Id"]),
                                Name = reader["Name"].ToString(),
                                Models = new List<Model>()
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка получения производителей: {ex.Message}", "Ошибка БД", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return manufacturers;
        }

        /// <summary>
        /// Runs one more query and opens one more connection for each maker. A failure while
        /// loading one maker's models shows a message and leaves that maker with an empty list,
        /// while the other makers still load.
        /// </summary>
        public List<Manufacturer> GetAllManufacturersWithModels()
        {
            List<Manufacturer> manufacturers = GetAllManufacturers();

            foreach (var manufacturer in manufacturers)
            {
                manufacturer.Models = GetModelsByManufacturerId(manufacturer.Id);
            }

            return manufacturers;
        }

        /// <summary>
        /// Returns null when the maker is missing or cannot be read; otherwise its models are
        /// loaded with a second query.
        /// </summary>
        public Manufacturer GetManufacturerWithModels(int manufacturerId)
        {
            Manufacturer manufacturer = GetManufacturer(manufacturerId);

            if (manufacturer != null)
            {
                manufacturer.Models = GetModelsByManufacturerId(manufacturerId);
            }

            return manufacturer;
        }

        /// <summary>
        /// Returns the new model's Id, or -1 on failure. A name already used under the same
        /// ManufacturerId breaks the UNIQUE rule and gives -1. The model's own Id is ignored
        /// because the database assigns one.
        /// </summary>
        public int AddModel(Model model)
        {
            try
            {
                // Same conversion as in AddStaticData: ratios {6, 3, 1} are stored as "6,3,1" and
                // null as an empty string.
                string speedRatioStr = model.SpeedRatioPrimaryShaft != null
                    ? string.Join(",", model.SpeedRatioPrimaryShaft)
                    : string.Empty;

                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();

                    // The column list matches CreateModelFromReader's reads; a new column needs
                    // adding here, in UpdateModel, in AddStaticData and in the reader method
                    // together.
                    string query = @"
                        INSERT INTO Models 
                        (Name, ManufacturerId, TCO1priority, TCO1variant, TCO1period, 
                         DiagVar, CanSpeed, Protocol, SpeedRatioPrimaryShaft) 
                        VALUES (@Name, @ManufacturerId, @TCO1priority, @TCO1variant, @TCO1period,
                                @DiagVar, @CanSpeed, @Protocol, @SpeedRatioPrimaryShaft);
                        SELECT last_insert_rowid();
                    ";

                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@Name", model.Name);
                        cmd.Parameters.AddWithValue("@ManufacturerId", model.ManufacturerId);
                        cmd.Parameters.AddWithValue("@TCO1priority", model.TCO1priority);
                        cmd.Parameters.AddWithValue("@TCO1variant", model.TCO1variant);
                        cmd.Parameters.AddWithValue("@TCO1period", (int)model.TCO1period);
                        cmd.Parameters.AddWithValue("@DiagVar", model.DiagVar);
                        cmd.Parameters.AddWithValue("@CanSpeed", (int)model.CanSpeed);
                        cmd.Parameters.AddWithValue("@Protocol", (int)model.Protocol);
                        cmd.Parameters.AddWithValue("@SpeedRatioPrimaryShaft", speedRatioStr);

                        return Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка добавления модели: {ex.Message}", "Ошибка БД", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
        }

        /// <summary>
        /// Rewrites every column of the row whose Id matches model.Id, including ManufacturerId, so
        /// it can also move a model to another maker. Returns false when no row has that Id or when
        /// the update fails.
        /// </summary>
        public bool UpdateModel(Model model)
        {
            try
            {
                // A null array clears the stored ratios to an empty string instead of leaving the
                // old ones.
                string speedRatioStr = model.SpeedRatioPrimaryShaft != null
                    ? string.Join(",", model.SpeedRatioPrimaryShaft)
                    : string.Empty;

                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();

                    string query = @"
                        UPDATE Models 
                        SET Name = @Name,
                            ManufacturerId = @ManufacturerId,
                            TCO1priority = @TCO1priority,
                            TCO1variant = @TCO1variant,
                            TCO1period = @TCO1period,
                            DiagVar = @DiagVar,
                            CanSpeed = @CanSpeed,
                            Protocol = @Protocol,
                            SpeedRatioPrimaryShaft = @SpeedRatioPrimaryShaft
                        WHERE Id = @Id
                    ";

                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@Id", model.Id);
                        cmd.Parameters.AddWithValue("@Name", model.Name);
                        cmd.Parameters.AddWithValue("@ManufacturerId", model.ManufacturerId);
                        cmd.Parameters.AddWithValue("@TCO1priority", model.TCO1priority);
                        cmd.Parameters.AddWithValue("@TCO1variant", model.TCO1variant);
                        cmd.Parameters.AddWithValue("@TCO1period", (int)model.TCO1period);
                        cmd.Parameters.AddWithValue("@DiagVar", model.DiagVar);
                        cmd.Parameters.AddWithValue("@CanSpeed", (int)model.CanSpeed);
                        cmd.Parameters.AddWithValue("@Protocol", (int)model.Protocol);
                        cmd.Parameters.AddWithValue("@SpeedRatioPrimaryShaft", speedRatioStr);

                        return cmd.ExecuteNonQuery() > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка обновления модели: {ex.Message}", "Ошибка БД", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Returns true when a row was removed and false when the Id is unknown or the command
        /// failed.
        /// </summary>
        public bool DeleteModel(int modelId)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();

                    string query = "DELETE FROM Models WHERE Id = @Id";

                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@Id", modelId);

                        return cmd.ExecuteNonQuery() > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка удаления модели: {ex.Message}", "Ошибка БД", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Returns null both for an unknown Id and after an error.
        /// </summary>
        public Model GetModel(int modelId)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();

                    string query = "SELECT * FROM Models WHERE Id = @Id";

                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@Id", modelId);

                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                return CreateModelFromReader(reader);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка получения модели: {ex.Message}", "Ошибка БД", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return null;
        }

        /// <summary>
        /// An unknown maker Id gives an empty list with no message. The models come back sorted by
        /// name.
        /// </summary>
        public List<Model> GetModelsByManufacturerId(int manufacturerId)
        {
            List<Model> models = new List<Model>();

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();

                    string query = "SELECT * FROM Models WHERE ManufacturerId = @ManufacturerId ORDER BY Name";

                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@ManufacturerId", manufacturerId);

                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                models.Add(CreateModelFromReader(reader));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка получения моделей: {ex.Message}", "Ошибка БД", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return models;
        }

        /// <summary>
        /// Lists models from every maker, sorted by model name only, so equal names from different
        /// makers appear next to each other in no fixed order.
        /// </summary>
        public List<Model> GetAllModels()
        {
            List<Model> models = new List<Model>();

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();

                    string query = "SELECT * FROM Models ORDER BY Name";

                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            models.Add(CreateModelFromReader(reader));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка получения всех моделей: {ex.Message}", "Ошибка БД", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return models;
        }

        /// <summary>
        /// Builds a table for display: the Russian column aliases become the DataTable column
        /// names, and the stored numbers are turned into labels, so a CanSpeed of 2 shows as "500
        /// кбит/с" and any unlisted number shows the fallback label. The inner JOIN leaves out
        /// models whose ManufacturerId matches no maker row.
        /// </summary>
        public System.Data.DataTable GetAllModelsWithManufacturer()
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();

                    string query = @"
                        SELECT 
                            m.Id as [Id],
                            m.Name as [Модель],
                            man.Name as [Производитель],
                            m.TCO1priority as [TCO1 Приоритет],
                            m.TCO1variant as [TCO1 Вариант],
                            CASE m.TCO1period 
                                WHEN 0 THEN '20 мс'
                                WHEN 1 THEN '50 мс'
                                ELSE 'Неизвестно'
                            END as [TCO1 Период],
                            m.DiagVar as [DiagVar],
                            CASE m.CanSpeed
                                WHEN 0 THEN '125 кбит/с'
                                WHEN 1 THEN '250 кбит/с'
                                WHEN 2 THEN '500 кбит/с'
                                WHEN 3 THEN '1000 кбит/с'
                                ELSE 'Неизвестно'
                            END as [Скорость CAN],
                            CASE m.Protocol
                                WHEN 0 THEN 'Standard'
                                WHEN 1 THEN 'Extended'
                                ELSE 'Неизвестно'
                            END as [Протокол],
                            m.SpeedRatioPrimaryShaft as [Передаточные числа]
                        FROM Models m
                        JOIN Manufacturers man ON m.ManufacturerId = man.Id
                        ORDER BY man.Name, m.Name
                    ";

                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        // The adapter opens nothing new here because the command's connection is
                        // already open; Fill copies every row into the table before the connection
                        // is disposed.
                        System.Data.DataTable dt = new System.Data.DataTable();
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(dt);
                        }
                        return dt;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка получения моделей с производителями: {ex.Message}", "Ошибка БД", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // An empty table rather than null lets a grid bind to the result even after an
                // error.
                return new System.Data.DataTable();
            }
        }

        /// <summary>
        /// Matches the name exactly with SQLite's default case-sensitive comparison, so "Abc" does
        /// not find "abc". The UNIQUE(ManufacturerId, Name) rule already allows at most one row,
        /// and LIMIT 1 only ends the scan early.
        /// </summary>
        public Model GetModelByNameAndManufacturer(string modelName, int manufacturerId)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();

                    string query = @"
                        SELECT * FROM Models 
                        WHERE Name = @Name AND ManufacturerId = @ManufacturerId
                        LIMIT 1
                    ";

                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@Name", modelName);
                        cmd.Parameters.AddWithValue("@ManufacturerId", manufacturerId);

                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                return CreateModelFromReader(reader);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка поиска модели: {ex.Message}", "Ошибка БД", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return null;
        }

        /// <summary>
        /// Finds models whose own name or whose maker's name contains the text. Because of the
        /// inner JOIN, models without a matching maker row never appear.
        /// </summary>
        public List<Model> SearchModels(string searchText)
        {
            List<Model> models = new List<Model>();

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();

                    string query = @"
                        SELECT m.* 
                        FROM Models m
                        JOIN Manufacturers man ON m.ManufacturerId = man.Id
                        WHERE m.Name LIKE @SearchText 
                           OR man.Name LIKE @SearchText
                        ORDER BY man.Name, m.Name
                    ";

                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        // Wrapping in % makes this a substring match: "ma" becomes "%ma%".
                        // SQLite's LIKE ignores case for ASCII letters only, and a % or _ typed by
                        // the user acts as a wildcard. An empty search becomes "%%" and matches
                        // every joined model.
                        cmd.Parameters.AddWithValue("@SearchText", $"%{searchText}%");

                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                models.Add(CreateModelFromReader(reader));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка поиска моделей: {ex.Message}", "Ошибка БД", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return models;
        }

        /// <summary>
        /// Shared by every query that reads whole Models rows, so it needs the columns from SELECT
        /// * under their table names. Convert.ToInt32 throws OverflowException for stored values
        /// outside the int range. An enum cast accepts any integer, so a number with no matching
        /// enum member still loads.
        /// </summary>
        private Model CreateModelFromReader(SQLiteDataReader reader)
        {
            Model model = new Model
            {
                Id = Convert.ToInt32(reader["Id"]),
                Name = reader["Name"].ToString(),
                ManufacturerId = Convert.ToInt32(reader["ManufacturerId"]),
                TCO1priority = Convert.ToInt32(reader["TCO1priority"]),
                TCO1variant = Convert.ToInt32(reader["TCO1variant"]),
                TCO1period = (Model.eInterval_TCO1)Convert.ToInt32(reader["TCO1period"]),
                DiagVar = Convert.ToInt32(reader["DiagVar"]),
                CanSpeed = (Model.eCAN_SPEED)Convert.ToInt32(reader["CanSpeed"]),
                Protocol = (Model.eCANIdentifier)Convert.ToInt32(reader["Protocol"])
            };

            // A NULL column gives DBNull, whose ToString is an empty string, so NULL and empty
            // text both lead to an empty array.
            string speedRatioStr = reader["SpeedRatioPrimaryShaft"].ToString();
            if (!string.IsNullOrEmpty(speedRatioStr))
            {
                // Each comma-separated piece fills one slot. A piece that does not parse leaves
                // its slot at 0, so "4,x,2" becomes {4, 0, 2} and a trailing comma in "4,2," gives
                // {4, 2, 0}.
                string[] parts = speedRatioStr.Split(',');
                model.SpeedRatioPrimaryShaft = new int[parts.Length];
                for (int i = 0; i < parts.Length; i++)
                {
                    if (int.TryParse(parts[i], out int value))
                    {
                        model.SpeedRatioPrimaryShaft[i] = value;
                    }
                }
            }
            else
            {
                // An empty array rather than null, so callers can read Length without a null
                // check.
                model.SpeedRatioPrimaryShaft = new int[0];
            }

            return model;
        }

        /// <summary>
        /// Deletes all makers and models, including ones the user added, and then writes the
        /// built-in list again. Returns true after the reseed finishes and false after an error,
        /// which is also shown to the user.
        /// </summary>
        public bool ResetToDefault()
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();

                    using (var transaction = conn.BeginTransaction())
                    {
                        try
                        {
                            // Models are deleted before makers so no model row is left pointing at
                            // a removed maker, whatever the foreign key setting on this
                            // connection.
                            string deleteModelsQuery = "DELETE FROM Models";
                            string deleteManufacturersQuery = "DELETE FROM Manufacturers";

                            using (SQLiteCommand cmd = new SQLiteCommand(deleteModelsQuery, conn, transaction))
                            {
                                cmd.ExecuteNonQuery();
                            }

                            using (SQLiteCommand cmd = new SQLiteCommand(deleteManufacturersQuery, conn, transaction))
                            {
                                cmd.ExecuteNonQuery();
                            }

                            // The deletion is committed before reseeding, and AddStaticData then
                            // uses its own connection and its own transaction.
                            transaction.Commit();

                            AddStaticData();
                            return true;
                        }
                        catch (Exception)
                        {
                            transaction.Rollback();
                            // Rethrowing hands the error to the outer catch, which shows it and
                            // returns false.
                            throw;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка сброса к значениям по умолчанию: {ex.Message}", "Ошибка БД", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Lists each maker with its model count and creation time. The LEFT JOIN keeps makers with
        /// no models, and COUNT(m.Id) skips the NULLs that join produces, so such a maker shows 0
        /// instead of 1.
        /// </summary>
        public System.Data.DataTable GetManufacturersSummary()
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();

                    string query = @"
                        SELECT 
                            man.Id as [ID],
                            man.Name as [Производитель],
                            COUNT(m.Id) as [Количество моделей],
                            man.CreatedAt as [Дата создания]
                        FROM Manufacturers man
                        LEFT JOIN Models m ON man.Id = m.ManufacturerId
                        GROUP BY man.Id, man.Name, man.CreatedAt
                        ORDER BY man.Name
                    ";

                    using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
                    {
                        System.Data.DataTable dt = new System.Data.DataTable();
                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                        {
                            adapter.Fill(dt);
                        }
                        return dt;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Ошибка получения сводки производителей: {ex.Message}", "Ошибка БД", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return new System.Data.DataTable();
            }
        }

        /// <summary>
        /// Gives the same labels the CanSpeed CASE expression in GetAllModelsWithManufacturer uses,
        /// so the two must change together; any value that is not one of the four named members
        /// gets the fallback label.
        /// </summary>
        private string GetCanSpeedText(Model.eCAN_SPEED canSpeed)
        {
            switch (canSpeed)
            {
                case Model.eCAN_SPEED.CAN_SPEED_125:
                    return "125 кбит/с";
                case Model.eCAN_SPEED.CAN_SPEED_250:
                    return "250 кбит/с";
                case Model.eCAN_SPEED.CAN_SPEED_500:
                    return "500 кбит/с";
                case Model.eCAN_SPEED.CAN_SPEED_1000:
                    return "1000 кбит/с";
                default:
                    return "Неизвестно";
            }
        }
    }
}
