/*
 * Keeps a process-wide static cache of vehicle manufacturers and their models. The data comes from
 * a VehicleDatabase when one has been set up, and otherwise from a hard-coded list.
 * InitializeDatabase stores the database and fills the cache. Every reader (GetManufacturer,
 * GetModel and both searches) goes through GetManufacturers, which fills the cache lazily on first
 * use. Each add, update, delete or reset is forwarded to the database and, only when it reports
 * success, reloads the whole cache so readers see the change. Without a database every mutator
 * returns false and readers see the built-in list; if a database load throws, the built-in list is
 * cached instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Workshop.Can
{
    /// <summary>
    /// Has only static members, so one copy of its state is shared by the whole process and every
    /// caller sees the same cache.
    /// </summary>
    class VehicleData
    {
        /// <summary>
        /// Cached manufacturer list handed out by GetManufacturers; null until the first load. Each
        /// reload replaces the field with a new list, so a list a caller got earlier keeps its old
        /// contents.
        /// </summary>
        private static List<Manufacturer> _manufacturers = null;
        /// <summary>
        /// Set only by InitializeDatabase. While it is null every mutator returns false, and the
        /// cache, when filled, comes from GetStaticManufacturers.
        /// </summary>
        private static VehicleDatabase _database = null;

        // Инициализация базы данных
        public static void InitializeDatabase(string dbPath = null)
        {
            // Replaces any earlier instance, so calling this again switches the data source and
            // reloads from the new one.
            _database = new VehicleDatabase(dbPath);
            // Loading at once means later GetManufacturers calls find the cache filled and skip
            // their lazy load.
            LoadDataFromDatabase();
        }

        // Обновление данных из БД
        public static void RefreshData()
        {
            // Rebuilds the whole cache rather than patching the changed item; every mutator calls
            // this after a successful database write.
            LoadDataFromDatabase();
        }

        // Загрузка данных из базы данных
        private static void LoadDataFromDatabase()
        {
            // The try covers the database read, so any exception it throws falls through to the
            // built-in data below.
            try
            {
                if (_database == null)
                {
                    // With no database the built-in list is stored in the cache, unlike the
                    // no-database path in GetManufacturers, which does not store it.
                    _manufacturers = GetStaticManufacturers();
                    return;
                }

                // Whatever the database returns replaces the cache as is.
                _manufacturers = _database.GetAllManufacturersWithModels();
            }
            catch (Exception ex)
            {
                // Fallback to static data if database fails
                _manufacturers = GetStaticManufacturers();
                // The error only goes to the console and callers get no signal. _database stays
                // set, so later mutators still write to the database while readers see the
                // built-in list until a refresh succeeds.
                System.Console.WriteLine("Ошибка загрузки из БД: " + ex.Message);
            }
        }

        // Статические методы для обратной совместимости (используют данные из БД)
        public static List<Manufacturer> GetManufacturers()
        {
            // Loads only while the cache is null; once filled, the same list is returned until a
            // refresh replaces it.
            if (_manufacturers == null)
            {
                if (_database == null)
                {
                    // Builds a new list on every call and does not cache it. With no database, two
                    // calls return different list objects, and changes made to one are not seen by
                    // the next call.
                    return GetStaticManufacturers();
                }
                // Fills _manufacturers with either the database result or the built-in fallback.
                LoadDataFromDatabase();
            }
            // Returns the shared cached list itself, so a caller that adds to or removes from it
            // changes what every later reader sees until the next refresh.
            return _manufacturers;
        }

        /// <summary>
        /// Linear scan over GetManufacturers; returns null when no id matches, and the first match
        /// when ids repeat. Example with the built-in list: GetManufacturer(12) gives VOLVO.
        /// </summary>
        public static Manufacturer GetManufacturer(int id)
        {
            return GetManufacturers().FirstOrDefault(m => m.Id == id);
        }

        /// <summary>
        /// Needs both ids because model ids restart at 0 within each manufacturer in the built-in
        /// list. Example: GetModel(9, 4) gives "Actros, Axor, Atego", while GetModel(12, 4) gives
        /// "new FE / FL (p155x)".
        /// </summary>
        public static Model GetModel(int manufacturerId, int modelId)
        {
            var manufacturer = GetManufacturer(manufacturerId);
            // Returns null when the manufacturer is missing, its Models is null, or no model has
            // the id.
            return manufacturer?.Models?.FirstOrDefault(m => m.Id == modelId);
        }

        // Методы для работы с базой данных
        public static bool AddManufacturer(string name)
        {
            // Without a database nothing is written and the cache stays untouched.
            if (_database == null) return false;
            // A returned id above zero counts as success; zero or a negative id is treated as
            // failure, and the cache is not reloaded.
            var id = _database.AddManufacturer(name);
            if (id > 0)
            {
                // The reload makes the new manufacturer appear in GetManufacturers and the
                // searches.
                RefreshData();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes the database's result straight back and reloads the cache only when it is true.
        /// </summary>
        public static bool UpdateManufacturer(int id, string name)
        {
            if (_database == null) return false;
            bool result = _database.UpdateManufacturer(id, name);
            if (result) RefreshData();
            return result;
        }

        /// <summary>
        /// Reloads only on success, so after a failed delete the cached list still holds the
        /// manufacturer.
        /// </summary>
        public static bool DeleteManufacturer(int id)
        {
            if (_database == null) return false;
            bool result = _database.DeleteManufacturer(id);
            if (result) RefreshData();
            return result;
        }

        /// <summary>
        /// Sends the model object as given; success follows the same id-above-zero rule as
        /// AddManufacturer.
        /// </summary>
        public static bool AddModel(Model model)
        {
            if (_database == null) return false;
            var id = _database.AddModel(model);
            if (id > 0)
            {
                RefreshData();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same pattern as UpdateManufacturer: the database's result is returned, and the cache is
        /// reloaded only when it is true.
        /// </summary>
        public static bool UpdateModel(Model model)
        {
            if (_database == null) return false;
            bool result = _database.UpdateModel(model);
            if (result) RefreshData();
            return result;
        }

        /// <summary>
        /// Takes only the model id, not the manufacturer id that GetModel needs to find a model.
        /// </summary>
        public static bool DeleteModel(int modelId)
        {
            if (_database == null) return false;
            bool result = _database.DeleteModel(modelId);
            if (result) RefreshData();
            return result;
        }

        // Поиск
        public static List<Manufacturer> SearchManufacturers(string searchText)
        {
            // Searches the cache, which may hold the built-in list if no database is set or
            // loading failed.
            var manufacturers = GetManufacturers();
            // Null or empty text returns the same shared list GetManufacturers returns, not a
            // filtered copy.
            if (string.IsNullOrEmpty(searchText)) return manufacturers;

            // Case-insensitive substring match that keeps list order. With the built-in list, "ma"
            // gives KAMAZ, MAN and MAZ, and "vo" gives only VOLVO.
            return manufacturers.Where(m => m.Name.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }

        /// <summary>
        /// Collects matching models from every manufacturer into one new list, in manufacturer
        /// order and then model order.
        /// </summary>
        public static List<Model> SearchModels(string searchText)
        {
            var manufacturers = GetManufacturers();
            // Model ids repeat across manufacturers, so callers need each result's ManufacturerId
            // to tell entries apart.
            var models = new List<Model>();

            foreach (var manufacturer in manufacturers)
            {
                // Manufacturers whose Models is null are skipped rather than dereferenced.
                if (manufacturer.Models != null)
                {
                    // Example with the built-in list: "crafter" gives the two VW entries with Ids
                    // 1 and 2, and "transit" gives Ford Ids 0 and 1.
                    var foundModels = manufacturer.Models.Where(m =>
                        m.Name.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                    models.AddRange(foundModels);
                }
            }

            // An empty list when nothing matches.
            return models;
        }

        // Для отображения в таблице
        public static DataTable GetAllModelsWithManufacturerForGrid()
        {
            // Unlike the other readers, there is no built-in fallback: without a database the grid
            // gets an empty DataTable with no columns.
            if (_database == null) return new DataTable();
            // Reads the database directly on every call; the result is not cached.
            return _database.GetAllModelsWithManufacturer();
        }

        // Сброс к значениям по умолчанию
        public static bool ResetToDefault()
        {
            // Without a database nothing can be reset, so false is returned.
            if (_database == null) return false;
            // The database decides what the defaults are; the cache is reloaded only when it
            // reports success.
            var result = _database.ResetToDefault();
            if (result) RefreshData();
            return result;
        }

        // Статические данные для fallback
        public static List<Manufacturer> GetStaticManufacturers()
        {
            // Each call creates new Manufacturer and Model objects, so changes to one result never
            // reach another. Manufacturer ids run from 0 to 14 in list order, each model's
            // ManufacturerId matches its owner's Id, and model ids restart at 0 for each
            // manufacturer.
            List<Manufacturer> manufacturers = new List<Manufacturer>();
            // список моделей для Даф
            List<Model> DafModels = new List<Model>();
            // добавляем список моделей для Даф
         
            DafModels.Add(new Model { Id = 0, Name = "LF, CF, XF", ManufacturerId = 0, TCO1priority = 3, TCO1variant = 3, TCO1period = Model.eInterval_TCO1._50mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[3] { 8138, 8000, 6000 } });
            
            
            
            // добавляем все модели Даф в производителя Даф
            manufacturers.Add(new Manufacturer
            {
                Id = 0,
                Name = "DAF",
   
                Models = DafModels
            });
            // список моделей для Фиат/ПСА
            List<Model> FiatPSAModels = new List<Model>();
            // добавляем список моделей для Фиат/ПСА
            FiatPSAModels.Add(new Model { Id = 0, Name = "Ducato, Boxer, Jumper", ManufacturerId = 1, TCO1priority = 3, TCO1variant = 6, TCO1period = Model.eInterval_TCO1._20mS, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_500, Protocol = Model.eCANIdentifier.CANIdentifier_Standard, SpeedRatioPrimaryShaft = new int [1]{ 6000 } });
            // добавляем все модели Фиат/ПСА в производителя Фиат/ПСА
            manufacturers.Add(new Manufacturer
            {
                Id = 1,
                Name = "FIAT/PSA",

                Models = FiatPSAModels
            });

            // список моделей для Форд
            List<Model> FordModels = new List<Model>();
            // добавляем список моделей для Форд
            FordModels.Add(new Model { Id = 0, Name = "Transit (V348/8, mid 2006)", ManufacturerId = 2, TCO1priority = 3, TCO1variant = 3, TCO1period = Model.eInterval_TCO1._20mS, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_125, Protocol = Model.eCANIdentifier.CANIdentifier_Standard, SpeedRatioPrimaryShaft = new int[1] { 6000 } });
            // The same settings as Transit Id 0; only the name differs.
            FordModels.Add(new Model { Id = 1, Name = "Transit (V362/3, 2013)", ManufacturerId = 2, TCO1priority = 3, TCO1variant = 3, TCO1period = Model.eInterval_TCO1._20mS, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_125, Protocol = Model.eCANIdentifier.CANIdentifier_Standard, SpeedRatioPrimaryShaft = new int[1] { 6000 } });
            // Ids 2 and 3 share every setting except the name: extended identifiers,
            // CAN_SPEED_250, _50mS and a three-entry SpeedRatioPrimaryShaft.
            FordModels.Add(new Model { Id = 2, Name = "Cargo 1846T", ManufacturerId = 2, TCO1priority = 3, TCO1variant = 6, TCO1period = Model.eInterval_TCO1._50mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[3] { 6000, 8000, 8140 } });
            FordModels.Add(new Model { Id = 3, Name = "Cargo 1848T, F-MAX 1850T", ManufacturerId = 2, TCO1priority = 3, TCO1variant = 6, TCO1period = Model.eInterval_TCO1._50mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[3] { 6000, 8000, 8140 } });
            // добавляем все модели Форд в производителя Форд
            manufacturers.Add(new Manufacturer
            {
                Id = 2,
                Name = "FORD",

                Models = FordModels
            });

            // список моделей для HINO
            List<Model> HinoModels = new List<Model>();
            // добавляем список моделей для HINO
            HinoModels.Add(new Model { Id = 0, Name = "FY", ManufacturerId = 3, TCO1priority = 3, TCO1variant = 6, TCO1period = Model.eInterval_TCO1._50mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[1] { 6000 } });
            // добавляем все модели Hino в производителя Hino
            manufacturers.Add(new Manufacturer
            {
                Id = 3,
                Name = "HINO",

                Models = HinoModels
            });

            // список моделей для ISUZU
            List<Model> IsuzuModels = new List<Model>();
            // добавляем список моделей для ISUZU
            IsuzuModels.Add(new Model { Id = 0, Name = "NQR, NPR", ManufacturerId = 4, TCO1priority = 3, TCO1variant = 6, TCO1period = Model.eInterval_TCO1._50mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[1] { 6000 } });
            // добавляем все модели ISUZU в производителя ISUZU
            manufacturers.Add(new Manufacturer
            {
                Id = 4,
                Name = "ISUZU",

                Models = IsuzuModels
            });


            // список моделей для IVECO
            List<Model> IVECOModels = new List<Model>();
            // добавляем список моделей для IVECO
            IVECOModels.Add(new Model { Id = 0, Name = "Eurocargo, Trakker", ManufacturerId = 5, TCO1priority = 3, TCO1variant = 8, TCO1period = Model.eInterval_TCO1._50mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[1] { 6000 } });
            // Irisbus repeats the Eurocargo settings under a new id.
            IVECOModels.Add(new Model { Id = 1, Name = "Irisbus", ManufacturerId = 5, TCO1priority = 3, TCO1variant = 8, TCO1period = Model.eInterval_TCO1._50mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[1] { 6000 } });
            // Both Stralis entries use TCO1variant 7 and a three-entry SpeedRatioPrimaryShaft,
            // unlike the single-entry models above.
            IVECOModels.Add(new Model { Id = 2, Name = "Stralis (2013)", ManufacturerId = 5, TCO1priority = 3, TCO1variant = 7, TCO1period = Model.eInterval_TCO1._50mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[3] { 6000, 8000, 8143 } });
            IVECOModels.Add(new Model { Id = 3, Name = "Stralis NP (2017)", ManufacturerId = 5, TCO1priority = 3, TCO1variant = 7, TCO1period = Model.eInterval_TCO1._50mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[3] { 6000, 8000, 8143 } });
            // The three Daily entries switch to _20mS and a two-entry SpeedRatioPrimaryShaft; the
            // later two also use CAN_SPEED_500.
            IVECOModels.Add(new Model { Id = 4, Name = "Daili mid 2006", ManufacturerId = 5, TCO1priority = 3, TCO1variant = 9, TCO1period = Model.eInterval_TCO1._20mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[2] { 6000, 8000 } });
            // TCO1variant 10 appears only on this entry in the whole list.
            IVECOModels.Add(new Model { Id = 5, Name = "Daily MY 2012", ManufacturerId = 5, TCO1priority = 3, TCO1variant = 10, TCO1period = Model.eInterval_TCO1._20mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_500, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[2] { 6000, 8000 } });
            IVECOModels.Add(new Model { Id = 6, Name = "Daily MY 2014", ManufacturerId = 5, TCO1priority = 3, TCO1variant = 8, TCO1period = Model.eInterval_TCO1._20mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_500, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[2] { 6000, 8000 } });

            // добавляем все модели IVECO в производителя IVECO
            manufacturers.Add(new Manufacturer
            {
                Id = 5,
                Name = "IVECO",

                Models = IVECOModels
            });
            // список моделей для КАМАЗ
            List<Model> KAMAZModels = new List<Model>();
            // добавляем список моделей для КАМАЗ
            KAMAZModels.Add(new Model { Id = 0, Name = "54901", ManufacturerId = 6, TCO1priority = 3, TCO1variant = 6, TCO1period = Model.eInterval_TCO1._50mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[1] { 6000 } });
            // добавляем все модели КАМАЗ в производителя КАМАЗ
            manufacturers.Add(new Manufacturer
            {
                Id = 6,
                Name = "KAMAZ",

                Models = KAMAZModels
            });

            // список моделей для МАН
            List<Model> MANModels = new List<Model>();
            // добавляем список моделей для МАН
            MANModels.Add(new Model { Id = 0, Name = "TGX, TGX, Neoplan", ManufacturerId = 7, TCO1priority = 3, TCO1variant = 3, TCO1period = Model.eInterval_TCO1._50mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[6] { 6000, 8000, 8138, 8140, 8143, 10126 } });
            // добавляем все модели МАН в производителя МАН
            manufacturers.Add(new Manufacturer
            {
                Id = 7,
                Name = "MAN",

                Models = MANModels
            });

            // список моделей для МАЗ
            List<Model> MazModels = new List<Model>();
            // добавляем список моделей для МАЗ
            MazModels.Add(new Model { Id = 0, Name = "-", ManufacturerId = 8, TCO1priority = 3, TCO1variant = 6, TCO1period = Model.eInterval_TCO1._50mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[2] { 4000, 6000 } });
            // добавляем все модели МАЗ в производителя МАЗ
            manufacturers.Add(new Manufacturer
            {
                Id = 8,
                Name = "MAZ",

                Models = MazModels
            });

            // список моделей для Mersedes-Benz
            List<Model> MBModels = new List<Model>();
            // добавляем список моделей для Mercedes
            MBModels.Add(new Model { Id = 0, Name = "Sprinter (T1N+NV3) (2010)", ManufacturerId = 9, TCO1priority = 3, TCO1variant = 5, TCO1period = Model.eInterval_TCO1._20mS, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_500, Protocol = Model.eCANIdentifier.CANIdentifier_Standard, SpeedRatioPrimaryShaft = new int[1] { 10000 } });
            // Ids 0 to 2 use standard identifiers and leave DiagVar unset; in this list every
            // CANIdentifier_Standard model omits DiagVar, so it keeps the Model default.
            MBModels.Add(new Model { Id = 1, Name = "Vito / Viano (NCV3) (2010)", ManufacturerId = 9, TCO1priority = 3, TCO1variant = 5, TCO1period = Model.eInterval_TCO1._20mS, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_500, Protocol = Model.eCANIdentifier.CANIdentifier_Standard, SpeedRatioPrimaryShaft = new int[1] { 10000 } });
            MBModels.Add(new Model { Id = 2, Name = "Sprinter (T1N+NV3)", ManufacturerId = 9, TCO1priority = 3, TCO1variant = 5, TCO1period = Model.eInterval_TCO1._20mS, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_500, Protocol = Model.eCANIdentifier.CANIdentifier_Standard, SpeedRatioPrimaryShaft = new int[1] { 10000 } });
            // Vario keeps the 10000 ratio but switches to extended identifiers, CAN_SPEED_250 and
            // DiagVar 1.
            MBModels.Add(new Model { Id = 3, Name = "Vario (T2W)", ManufacturerId = 9, TCO1priority = 3, TCO1variant = 5, TCO1period = Model.eInterval_TCO1._20mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[1] { 10000 } });
            // Ids 4 and 5 differ only in name and CanSpeed.
            MBModels.Add(new Model { Id = 4, Name = "Actros, Axor, Atego", ManufacturerId = 9, TCO1priority = 3, TCO1variant = 5, TCO1period = Model.eInterval_TCO1._20mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[1] { 1000 } });
            MBModels.Add(new Model { Id = 5, Name = "Actros 4, Antos, Arocs", ManufacturerId = 9, TCO1priority = 3, TCO1variant = 5, TCO1period = Model.eInterval_TCO1._20mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_500, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[1] { 1000 } });
            // добавляем все модели Mercedes в производителя Mercedes
            manufacturers.Add(new Manufacturer
            {
                Id = 9,
                Name = "MERCEDES-BENZ",

                Models = MBModels
            });

            // список моделей для Renault
            List<Model> RenaultModels = new List<Model>();
            // добавляем список моделей для Renault
            RenaultModels.Add(new Model { Id = 0, Name = "Magnim, Kerax, Premium,Midlum", ManufacturerId = 10, TCO1priority = 3, TCO1variant = 6, TCO1period = Model.eInterval_TCO1._20mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[1] { 6000 } });
            // All three Renault entries share the same settings; only the names differ.
            RenaultModels.Add(new Model { Id = 1, Name = "C, D series (P155x)", ManufacturerId = 10, TCO1priority = 3, TCO1variant = 6, TCO1period = Model.eInterval_TCO1._20mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[1] { 6000 } });
            RenaultModels.Add(new Model { Id = 2, Name = "T, K, C series (2016-*)", ManufacturerId = 10, TCO1priority = 3, TCO1variant = 6, TCO1period = Model.eInterval_TCO1._20mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[1] { 6000 } });

            // добавляем все модели Renault в производителя Renault
            manufacturers.Add(new Manufacturer
            {
                Id = 10,
                Name = "RENAULT",

                Models = RenaultModels
            });

            // список моделей для Scania
            List<Model> ScaniaModels = new List<Model>();
            // добавляем список моделей для Scania
            ScaniaModels.Add(new Model { Id = 0, Name = "R, P series", ManufacturerId = 11, TCO1priority = 3, TCO1variant = 3, TCO1period = Model.eInterval_TCO1._20mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[3] { 6000, 8897, 10000 } });
            // Differs from Id 0 only by CAN_SPEED_500.
            ScaniaModels.Add(new Model { Id = 1, Name = "S, R (2016-*)", ManufacturerId = 11, TCO1priority = 3, TCO1variant = 3, TCO1period = Model.eInterval_TCO1._20mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_500, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[3] { 6000, 8897, 10000 } });
            // добавляем все модели Scania в производителя Scania
            manufacturers.Add(new Manufacturer
            {
                Id = 11,
                Name = "SCANIA",

                Models = ScaniaModels
            });

            // список моделей для Volvo
            List<Model> VolvoModels = new List<Model>();
            // добавляем список моделей для Volvo
            VolvoModels.Add(new Model { Id = 0, Name = "FM / FH", ManufacturerId = 12, TCO1priority = 3, TCO1variant = 3, TCO1period = Model.eInterval_TCO1._20mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[1] { 6000 } });
            VolvoModels.Add(new Model { Id = 1, Name = "FL", ManufacturerId = 12, TCO1priority = 3, TCO1variant = 3, TCO1period = Model.eInterval_TCO1._20mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[1] { 6000 } });
            VolvoModels.Add(new Model { Id = 2, Name = "FE / FL (mid 2006)", ManufacturerId = 12, TCO1priority = 3, TCO1variant = 3, TCO1period = Model.eInterval_TCO1._20mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[1] { 6000 } });
            // Volvo Ids 3 and 5 are the only entries in the list with DiagVar -2, and the only
            // Volvo entries with TCO1variant 8.
            VolvoModels.Add(new Model { Id = 3, Name = "FH / FM4 (TEA2+)", ManufacturerId = 12, TCO1priority = 3, TCO1variant = 8, TCO1period = Model.eInterval_TCO1._20mS, DiagVar = -2, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[1] { 6000 } });
            VolvoModels.Add(new Model { Id = 4, Name = "new FE / FL (p155x)", ManufacturerId = 12, TCO1priority = 3, TCO1variant = 3, TCO1period = Model.eInterval_TCO1._20mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[1] { 6000 } });
            // Copies Id 3's settings under a separate name and id.
            VolvoModels.Add(new Model { Id = 5, Name = "FH / FM 4 (TEA2+) ADR", ManufacturerId = 12, TCO1priority = 3, TCO1variant = 8, TCO1period = Model.eInterval_TCO1._20mS, DiagVar = -2, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[1] { 6000 } });

            // добавляем все модели Volvo в производителя Volvo
            manufacturers.Add(new Manufacturer
            {
                Id = 12,
                Name = "VOLVO",

                Models = VolvoModels
            });

            // All three VW entries use standard identifiers, CAN_SPEED_500 and a single 10000
            // ratio.
            List<Model> VwModels = new List<Model>();
            // добавляем список моделей для VW
            VwModels.Add(new Model { Id = 0, Name = "T5", ManufacturerId = 13, TCO1priority = 3, TCO1variant = 6, TCO1period = Model.eInterval_TCO1._20mS, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_500, Protocol = Model.eCANIdentifier.CANIdentifier_Standard, SpeedRatioPrimaryShaft = new int[1] { 10000 } });
            VwModels.Add(new Model { Id = 1, Name = "Crafter", ManufacturerId = 13, TCO1priority = 3, TCO1variant = 6, TCO1period = Model.eInterval_TCO1._20mS, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_500, Protocol = Model.eCANIdentifier.CANIdentifier_Standard, SpeedRatioPrimaryShaft = new int[1] { 10000 } });
            VwModels.Add(new Model { Id = 2, Name = "Crafter 2 (2017-*)", ManufacturerId = 13, TCO1priority = 3, TCO1variant = 6, TCO1period = Model.eInterval_TCO1._20mS, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_500, Protocol = Model.eCANIdentifier.CANIdentifier_Standard, SpeedRatioPrimaryShaft = new int[1] { 10000 } });
            // добавляем все модели VW в производителя VW
            manufacturers.Add(new Manufacturer
            {
                Id = 13,
                Name = "VW",

                Models = VwModels
            });

            // SITRAC is added last, so its Id 14 is the highest manufacturer id.
            List<Model> SitracModels = new List<Model>();
            // добавляем список моделей для Sitrac
            SitracModels.Add(new Model { Id = 0, Name = "C7H", ManufacturerId = 14, TCO1priority = 3, TCO1variant = 3, TCO1period = Model.eInterval_TCO1._50mS, DiagVar = 1, CanSpeed = Model.eCAN_SPEED.CAN_SPEED_250, Protocol = Model.eCANIdentifier.CANIdentifier_Extended, SpeedRatioPrimaryShaft = new int[3] { 8000, 10125, 12214 } });
            // добавляем все модели Sitrac в производителя Sitrac
            manufacturers.Add(new Manufacturer
            {
                Id = 14,
                Name = "SITRAC",

                Models = SitracModels
            });

            // The finished list holds 15 manufacturers with 39 models in all.
            return manufacturers;
        }
    }
}
