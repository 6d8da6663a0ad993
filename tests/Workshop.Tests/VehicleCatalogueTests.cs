/*
 * Checks the maker and model catalogue in two layers: VehicleDatabase on its own temp file, and
 * the static VehicleData front over it. xUnit builds a new instance for each test, so each test
 * gets a fresh path, and Dispose deletes that file afterwards. The VehicleData tests change its
 * private static fields through reflection. KeepingVehicleData saves those fields first and
 * restores them afterwards, so later tests see the state they started with.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Workshop.Can;
using Xunit;
using CanData = Workshop.Can.VehicleData;

namespace Workshop.Tests
{
    /// <summary>The maker and model catalogue: VehicleDatabase on a temp file, and VehicleData over it.</summary>
    public class VehicleCatalogueTests : IDisposable
    {
        /// <summary>
        /// The Guid suffix keeps each test's database file separate.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), "wt-vehicles-" + Guid.NewGuid().ToString("N") + ".db");
        public void Dispose() => File.Delete(path);

        /// <summary>
        /// The field values are all different and DiagVar is negative, so a read-back that swapped
        /// or dropped a column would show.
        /// </summary>
        private static Model NewModel(int makerId, string name) => new Model
        {
            Name = name, ManufacturerId = makerId, TCO1priority = 4, TCO1variant = 8, DiagVar = -2,
            CanSpeed = Model.eCAN_SPEED.CAN_SPEED_1000, SpeedRatioPrimaryShaft = new[] { 12, 7, 5 },
        };

        /// <summary>
        /// The names are sorted ordinally because the tests compare this array, in order, against
        /// what the catalogue lists.
        /// </summary>
        private static string[] BuiltInNames() => CanData.GetStaticManufacturers().Select(m => m.Name).OrderBy(n => n, StringComparer.Ordinal).ToArray();

        [Fact]
        public void NewDatabase_HoldsEveryBuiltInMakerWithItsModels()
        {
            // Opening a path where no file exists is expected to seed the built-in catalogue.
            // Single() also requires each built-in maker name to be stored exactly once.
            var stored = new VehicleDatabase(path).GetAllManufacturersWithModels();
            foreach (var maker in CanData.GetStaticManufacturers())
                Assert.Equal(maker.Models.Select(m => m.Name).OrderBy(n => n),
                    stored.Single(m => m.Name == maker.Name).Models.Select(m => m.Name).OrderBy(n => n));
        }

        [Fact]
        public void Model_AddUpdateDelete()
        {
            var db = new VehicleDatabase(path);
            int maker = db.AddManufacturer("TEST MAKER");
            int id = db.AddModel(NewModel(maker, "Test 1"));
            Assert.True(id > 0);
            var m = db.GetModel(id);
            // A tuple checks every scalar field in one assertion.
            Assert.Equal(("Test 1", maker, 4, 8, -2, Model.eCAN_SPEED.CAN_SPEED_1000), (m.Name, m.ManufacturerId, m.TCO1priority, m.TCO1variant, m.DiagVar, m.CanSpeed));
            Assert.Equal(new[] { 12, 7, 5 }, m.SpeedRatioPrimaryShaft);
            Assert.Equal(id, db.GetModelByNameAndManufacturer("Test 1", maker).Id);

            m.Name = "Test 2";
            m.SpeedRatioPrimaryShaft = null;
            Assert.True(db.UpdateModel(m));
            // A null array stored by UpdateModel comes back as an empty array, not null, so Length
            // is 0.
            Assert.Equal(("Test 2", 0), (db.GetModel(id).Name, db.GetModel(id).SpeedRatioPrimaryShaft.Length));

            Assert.True(db.DeleteModel(id));
            Assert.Null(db.GetModel(id));
            // A second delete, and an update of a deleted model, return false, so these calls
            // report whether a row was affected.
            Assert.False(db.DeleteModel(id));
            Assert.False(db.UpdateModel(m));
        }

        [Fact]
        public void Manufacturer_AddUpdateDelete_TakesItsModelsAlong()
        {
            var db = new VehicleDatabase(path);
            int id = db.AddManufacturer("TEST MAKER");
            Assert.True(db.UpdateManufacturer(id, "RENAMED MAKER"));
            Assert.Equal("RENAMED MAKER", db.GetManufacturer(id).Name);
            // 99999 is taken to be an Id no maker has.
            Assert.False(db.UpdateManufacturer(99999, "NOBODY"));
            // This model exists only to show the cascade below.
            db.AddModel(NewModel(id, "Orphan?"));

            Assert.True(db.DeleteManufacturer(id));
            Assert.Null(db.GetManufacturer(id));
            Assert.False(db.DeleteManufacturer(id));
            // ON DELETE CASCADE: the models go too, and the next maker (which may get the same Id) has none.
            Assert.Empty(db.GetModelsByManufacturerId(id));
            Assert.Empty(db.GetManufacturerWithModels(db.AddManufacturer("NEXT MAKER")).Models);
        }

        [Fact]
        public void Search_SummaryAndResetToDefault()
        {
            var db = new VehicleDatabase(path);
            int empty = db.AddManufacturer("ZZ EMPTY");
            int maker = db.AddManufacturer("ZZ QWERTY");
            db.AddModel(NewModel(maker, "Alpha"));
            db.AddModel(NewModel(maker, "Beta"));

            // Model name or maker name, ASCII case ignored.
            Assert.Equal(new[] { "Alpha", "Beta" }, db.SearchModels("qwerty").Select(m => m.Name));
            // "bET" matches only "Beta", so the search finds substrings as well as whole names.
            Assert.Equal(new[] { "Beta" }, db.SearchModels("bET").Select(m => m.Name));

            var rows = db.GetManufacturersSummary().Rows.Cast<DataRow>().ToList();
            // The summary rows must already come in ordinal maker-name order.
            Assert.Equal(rows.Select(r => (string)r["Производитель"]).OrderBy(n => n, StringComparer.Ordinal), rows.Select(r => (string)r["Производитель"]));
            int Count(int id) => Convert.ToInt32(rows.Single(r => Convert.ToInt32(r["ID"]) == id)["Количество моделей"]);
            // A maker without models still gets a summary row, with a count of 0.
            Assert.Equal((0, 2), (Count(empty), Count(maker)));

            // A fresh database holds a maker with Id 0, so deleting it succeeds. ResetToDefault
            // then brings back exactly the built-in list and drops the added makers and models.
            Assert.True(db.DeleteManufacturer(0));
            Assert.True(db.ResetToDefault());
            Assert.Equal(BuiltInNames(), db.GetAllManufacturers().Select(m => m.Name));
            Assert.Empty(db.SearchModels("Alpha"));
        }

        /// <summary>
        /// GetField returns null if these private fields are renamed, and the tests then fail with
        /// a NullReferenceException.
        /// </summary>
        private static readonly FieldInfo Database = typeof(CanData).GetField("_database", BindingFlags.NonPublic | BindingFlags.Static);
        private static readonly FieldInfo Cache = typeof(CanData).GetField("_manufacturers", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>Runs the body, then puts VehicleData's static state back as it was.</summary>
        private static void KeepingVehicleData(Action body)
        {
            object db = Database.GetValue(null), cache = Cache.GetValue(null);
            // The finally block restores both fields even when an assertion throws.
            try { body(); }
            finally { Database.SetValue(null, db); Cache.SetValue(null, cache); }
        }

        [Fact]
        public void VehicleData_WithoutDatabase_ServesTheBuiltInListReadOnly() => KeepingVehicleData(() =>
        {
            // Clearing both the database and the cache forces VehicleData back onto its built-in
            // list. On that list, edits return false and the grid has no columns.
            Database.SetValue(null, null);
            Cache.SetValue(null, null);
            // The arguments are the maker Id, then the model Id, as in the call at 191.
            Assert.Equal("Daily MY 2014", CanData.GetModel(5, 6).Name);
            Assert.Equal(new[] { "MAN", "SCANIA" }, CanData.SearchManufacturers("an").Select(m => m.Name));
            Assert.False(CanData.AddManufacturer("X"));
            Assert.False(CanData.ResetToDefault());
            Assert.Empty(CanData.GetAllModelsWithManufacturerForGrid().Columns);
        });

        [Fact]
        public void VehicleData_AfterInitializeDatabase_EditsGoThroughTheDatabase() => KeepingVehicleData(() =>
        {
            // This points the static front at the temp file. KeepingVehicleData puts back the
            // previous database afterwards.
            CanData.InitializeDatabase(path);
            Assert.Equal(BuiltInNames(), CanData.GetManufacturers().Select(m => m.Name));

            Assert.True(CanData.AddManufacturer("ZZ CATALOGUE"));
            var maker = CanData.SearchManufacturers("zz catalogue").Single();
            Assert.True(CanData.AddModel(NewModel(maker.Id, "Gamma")));
            var model = CanData.GetManufacturer(maker.Id).Models.Single();
            // Assert.Same requires VehicleData to hand out the same cached objects, not fresh
            // copies.
            Assert.Same(model, CanData.GetModel(maker.Id, model.Id));
            Assert.Same(model, CanData.SearchModels("GAMM").Single());
            Assert.Contains(CanData.GetAllModelsWithManufacturerForGrid().Rows.Cast<DataRow>(),
                r => (string)r["Модель"] == "Gamma" && (string)r["Скорость CAN"] == "1000 кбит/с" && (string)r["Протокол"] == "Standard");

            // The cached object is edited in place, and UpdateModel writes it through to the
            // database.
            model.Name = "Delta";
            Assert.True(CanData.UpdateModel(model));
            Assert.Equal("Delta", CanData.GetModel(maker.Id, model.Id).Name);
            Assert.True(CanData.DeleteManufacturer(maker.Id));
            Assert.Null(CanData.GetManufacturer(maker.Id));

            Assert.True(CanData.AddManufacturer("ZZ AGAIN"));
            // The reset also has to clear the cache, or the old maker would still be found.
            Assert.True(CanData.ResetToDefault());
            Assert.Empty(CanData.SearchManufacturers("zz again"));
        });
    }
}
