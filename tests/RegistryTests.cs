using System;
using BelveNex.Plugins;
using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Activities.Registry;
using BelveNex.Plugins.SystemPlugin.Binders.Registry;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
    public class RegistryTests
    {
        const string Key = @"HKEY_CURRENT_USER\Software\Test";
        const string OtherKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Other";

        /// <summary>Creates the activity's binder as the host does: from the binder its [Activity] names.</summary>
        static T Load<TActivity, T>(params string[] nameValues) where T : ActivityBinder
        {
            ActivityAttribute activity = (ActivityAttribute)Attribute.GetCustomAttribute(typeof(TActivity), typeof(ActivityAttribute));
            Assert.Equal(typeof(RegistryAction), activity.Action);
            AmlParam parameters = new AmlParam();
            for (int i = 0; i < nameValues.Length; i += 2)
                parameters.Set(nameValues[i], nameValues[i + 1]);
            return Assert.IsType<T>(Activator.CreateInstance(activity.Binder, parameters));
        }

        /// <summary>Saves as the host does into a fresh AmlParam; autowired panes save twice.</summary>
        static AmlParam Save(ActivityBinder binder)
        {
            AmlParam parameters = new AmlParam();
            binder.Save(parameters, null);
            binder.Save(parameters, null);
            return parameters;
        }

        [Fact]
        public void CreateKeySavesTheKey()
        {
            CreateKeyBinder binder = Load<CreateKeyActivity, CreateKeyBinder>("KEY", Key);
            Assert.Equal(Key, binder.Key);
            binder.Key = OtherKey;
            Assert.Equal(OtherKey, Save(binder).GetString("KEY"));
        }

        [Fact]
        public void CreateValueSavesKeyNameAndData()
        {
            CreateValueBinder binder = Load<CreateValueActivity, CreateValueBinder>("KEY", Key, "VALUENAME", "Path", "VALUEDATA", "C:\\");
            Assert.Equal(new[] { Key, "Path", "C:\\" }, new[] { binder.Key, binder.ValueName, binder.ValueData });
            binder.ValueData = "D:\\";
            AmlParam saved = Save(binder);
            Assert.Equal(new[] { Key, "Path", "D:\\" }, new[] { saved.GetString("KEY"), saved.GetString("VALUENAME"), saved.GetString("VALUEDATA") });
        }

        [Fact]
        public void DeleteKeySavesTheKey()
        {
            DeleteKeyBinder binder = Load<DeleteKeyActivity, DeleteKeyBinder>("KEY", Key);
            binder.Key = OtherKey;
            Assert.Equal(OtherKey, Save(binder).GetString("KEY"));
        }

        [Fact]
        public void DeleteValueSavesKeyAndValueName()
        {
            DeleteValueBinder binder = Load<DeleteValueActivity, DeleteValueBinder>("KEY", Key, "VALUENAME", "Old");
            Assert.Equal("Old", binder.ValueName);
            binder.ValueName = "New";
            AmlParam saved = Save(binder);
            Assert.Equal(new[] { Key, "New" }, new[] { saved.GetString("KEY"), saved.GetString("VALUENAME") });
        }

        [Fact]
        public void GetValueSavesKeyAndDataset()
        {
            GetValueBinder binder = Load<GetValueActivity, GetValueBinder>("KEY", Key, "RESULTVAR", "ds");
            Assert.Equal("ds", binder.ResultVar);
            binder.ResultVar = "values";
            AmlParam saved = Save(binder);
            Assert.Equal(new[] { Key, "values" }, new[] { saved.GetString("KEY"), saved.GetString("RESULTVAR") });
        }

        [Fact]
        public void LoopValuesSavesKeyAndDataset()
        {
            LoopValuesBinder binder = Load<LoopValuesActivity, LoopValuesBinder>("KEY", Key, "RESULTVAR", "ds");
            binder.Key = OtherKey;
            AmlParam saved = Save(binder);
            Assert.Equal(new[] { OtherKey, "ds" }, new[] { saved.GetString("KEY"), saved.GetString("RESULTVAR") });
        }

        [Fact]
        public void ReadValueSavesKeyValueNameAndVariable()
        {
            ReadValueBinder binder = Load<ReadValueActivity, ReadValueBinder>("KEY", Key, "VALUENAME", "Path", "VARNAME", "v");
            Assert.Equal("v", binder.VarName);
            binder.VarName = "result";
            AmlParam saved = Save(binder);
            Assert.Equal(new[] { Key, "Path", "result" }, new[] { saved.GetString("KEY"), saved.GetString("VALUENAME"), saved.GetString("VARNAME") });
        }

        [Fact]
        public void RenameKeySavesKeyAndNewName()
        {
            RenameKeyBinder binder = Load<RenameKeyActivity, RenameKeyBinder>("KEY", Key);
            binder.NewName = "Renamed";
            AmlParam saved = Save(binder);
            Assert.Equal(new[] { Key, "Renamed" }, new[] { saved.GetString("KEY"), saved.GetString("NEWNAME") });
        }

        [Fact]
        public void RenameValueSavesKeyValueNameAndNewName()
        {
            RenameValueBinder binder = Load<RenameValueActivity, RenameValueBinder>("KEY", Key, "VALUENAME", "Old", "NEWNAME", "New");
            Assert.Equal(new[] { "Old", "New" }, new[] { binder.ValueName, binder.NewName });
            binder.ValueName = "Older";
            AmlParam saved = Save(binder);
            Assert.Equal(new[] { Key, "Older", "New" }, new[] { saved.GetString("KEY"), saved.GetString("VALUENAME"), saved.GetString("NEWNAME") });
        }

        [Fact]
        public void NewStepLoadsEmptyFieldsAndSavesWhatWasLoaded()
        {
            // A new step has no parameters: its fields are empty, not null; and a saved step loads again unchanged.
            RenameValueBinder fresh = Load<RenameValueActivity, RenameValueBinder>();
            Assert.Equal(new[] { "", "", "" }, new[] { fresh.Key, fresh.ValueName, fresh.NewName });
            CreateValueBinder binder = Load<CreateValueActivity, CreateValueBinder>("KEY", Key, "VALUENAME", "", "VALUEDATA", "1");
            CreateValueBinder reloaded = new CreateValueBinder(Save(binder));
            Assert.Equal(new[] { Key, "", "1" }, new[] { reloaded.Key, reloaded.ValueName, reloaded.ValueData });
        }
    }
}
