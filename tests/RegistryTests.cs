/*
 * Round-trips the registry step binders. Each binder is created through Host.Load from parameters
 * holding a key and the names or variables it needs. One value is changed, and the binder is saved
 * through Host.Save. The saved KEY, VALUENAME, VALUEDATA, RESULTVAR, VARNAME and NEWNAME
 * parameters are read directly, checking that the changed value is written and the untouched ones
 * are kept.
 */
using BelveNex.Plugins.SystemPlugin.Activities.Registry;
using BelveNex.Plugins.SystemPlugin.Binders.Registry;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
    public class RegistryTests
    {
        /// <summary>
        /// Two paths in different hives, so a save that kept the loaded key instead of the changed
        /// one would fail; the tests only pass them as text.
        /// </summary>
        const string Key = @"HKEY_CURRENT_USER\Software\Test";
        const string OtherKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Other";

        [Fact]
        public void CreateKeySavesTheKey()
        {
            // The loaded key reads back before the change, and the saved KEY holds the new one
            // afterwards.
            CreateKeyBinder binder = Host.Load<CreateKeyBinder>(typeof(CreateKeyActivity), Host.Params("KEY", Key));
            Assert.Equal(Key, binder.Key);
            binder.Key = OtherKey;
            Assert.Equal(OtherKey, Host.Save(binder).GetString("KEY"));
        }

        [Fact]
        public void CreateValueSavesKeyNameAndData()
        {
            // Arrays compare all three values in one assertion; only ValueData changes, so KEY and
            // VALUENAME show that loaded values survive a save.
            CreateValueBinder binder = Host.Load<CreateValueBinder>(typeof(CreateValueActivity), Host.Params("KEY", Key, "VALUENAME", "Path", "VALUEDATA", "C:\\"));
            Assert.Equal(new[] { Key, "Path", "C:\\" }, new[] { binder.Key, binder.ValueName, binder.ValueData });
            binder.ValueData = "D:\\";
            AmlParam saved = Host.Save(binder);
            Assert.Equal(new[] { Key, "Path", "D:\\" }, new[] { saved.GetString("KEY"), saved.GetString("VALUENAME"), saved.GetString("VALUEDATA") });
        }

        [Fact]
        public void DeleteKeySavesTheKey()
        {
            // The key loaded from the parameters is replaced, so the saved KEY must be the new
            // path.
            DeleteKeyBinder binder = Host.Load<DeleteKeyBinder>(typeof(DeleteKeyActivity), Host.Params("KEY", Key));
            binder.Key = OtherKey;
            Assert.Equal(OtherKey, Host.Save(binder).GetString("KEY"));
        }

        [Fact]
        public void DeleteValueSavesKeyAndValueName()
        {
            // The value name is changed while the key is left alone; both saved values are checked
            // together.
            DeleteValueBinder binder = Host.Load<DeleteValueBinder>(typeof(DeleteValueActivity), Host.Params("KEY", Key, "VALUENAME", "Old"));
            Assert.Equal("Old", binder.ValueName);
            binder.ValueName = "New";
            AmlParam saved = Host.Save(binder);
            Assert.Equal(new[] { Key, "New" }, new[] { saved.GetString("KEY"), saved.GetString("VALUENAME") });
        }

        [Fact]
        public void GetValueSavesKeyAndDataset()
        {
            // The result name loads from RESULTVAR and is saved under the same parameter after it
            // changes.
            GetValueBinder binder = Host.Load<GetValueBinder>(typeof(GetValueActivity), Host.Params("KEY", Key, "RESULTVAR", "ds"));
            Assert.Equal("ds", binder.ResultVar);
            binder.ResultVar = "values";
            AmlParam saved = Host.Save(binder);
            Assert.Equal(new[] { Key, "values" }, new[] { saved.GetString("KEY"), saved.GetString("RESULTVAR") });
        }

        [Fact]
        public void LoopValuesSavesKeyAndDataset()
        {
            // Here the key changes while RESULTVAR keeps the loaded name through the save.
            LoopValuesBinder binder = Host.Load<LoopValuesBinder>(typeof(LoopValuesActivity), Host.Params("KEY", Key, "RESULTVAR", "ds"));
            binder.Key = OtherKey;
            AmlParam saved = Host.Save(binder);
            Assert.Equal(new[] { OtherKey, "ds" }, new[] { saved.GetString("KEY"), saved.GetString("RESULTVAR") });
        }

        [Fact]
        public void ReadValueSavesKeyValueNameAndVariable()
        {
            // VARNAME loads as v and is changed, while KEY and VALUENAME come through the save
            // unchanged.
            ReadValueBinder binder = Host.Load<ReadValueBinder>(typeof(ReadValueActivity), Host.Params("KEY", Key, "VALUENAME", "Path", "VARNAME", "v"));
            Assert.Equal("v", binder.VarName);
            binder.VarName = "result";
            AmlParam saved = Host.Save(binder);
            Assert.Equal(new[] { Key, "Path", "result" }, new[] { saved.GetString("KEY"), saved.GetString("VALUENAME"), saved.GetString("VARNAME") });
        }

        [Fact]
        public void RenameKeySavesKeyAndNewName()
        {
            // No NEWNAME was loaded; setting it makes the save write one next to the loaded key.
            RenameKeyBinder binder = Host.Load<RenameKeyBinder>(typeof(RenameKeyActivity), Host.Params("KEY", Key));
            binder.NewName = "Renamed";
            AmlParam saved = Host.Save(binder);
            Assert.Equal(new[] { Key, "Renamed" }, new[] { saved.GetString("KEY"), saved.GetString("NEWNAME") });
        }

        [Fact]
        public void RenameValueSavesKeyValueNameAndNewName()
        {
            // The old and new names both load from parameters; only the value name changes before
            // the save.
            RenameValueBinder binder = Host.Load<RenameValueBinder>(typeof(RenameValueActivity), Host.Params("KEY", Key, "VALUENAME", "Old", "NEWNAME", "New"));
            Assert.Equal(new[] { "Old", "New" }, new[] { binder.ValueName, binder.NewName });
            binder.ValueName = "Older";
            AmlParam saved = Host.Save(binder);
            Assert.Equal(new[] { Key, "Older", "New" }, new[] { saved.GetString("KEY"), saved.GetString("VALUENAME"), saved.GetString("NEWNAME") });
        }
    }
}
