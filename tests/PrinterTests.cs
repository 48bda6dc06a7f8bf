using System;
using System.Reflection;
using BelveNex.Plugins;
using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Activities.Printer;
using BelveNex.Plugins.SystemPlugin.Binders.Printer;
using BelveNex.Plugins.SystemPlugin.Printer;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
    public class PrinterTests
    {
        /// <summary>The binder the activity names, created from the step as the host does.</summary>
        static T Load<TActivity, T>(AmlParam parameters) where T : ActivityBinder
        {
            ActivityAttribute activity = typeof(TActivity).GetCustomAttribute<ActivityAttribute>();
            Assert.Equal(typeof(PrinterAction), activity.Action);
            return Assert.IsType<T>(Activator.CreateInstance(activity.Binder, parameters));
        }

        static AmlParam Save(ActivityBinder binder)
        {
            AmlParam saved = new AmlParam();
            binder.Save(saved, null);
            binder.Save(saved, null);
            return saved;
        }

        [Fact]
        public void DeleteEditorKeepsThePrinterToDelete()
        {
            AmlParam parameters = new AmlParam();
            parameters.Set("PRINTERNAME", "Office");
            DeleteBinder binder = Load<DeleteActivity, DeleteBinder>(parameters);
            Assert.Equal("Office", binder.PrinterName);
            binder.PrinterName = "Lab printer";
            Assert.Equal("Lab printer", Save(binder).GetString("PRINTERNAME"));
        }

        [Fact]
        public void SetEditorKeepsThePrinterToMakeDefault()
        {
            SetBinder binder = Load<SetActivity, SetBinder>(new AmlParam());
            Assert.Equal(string.Empty, binder.PrinterName);
            binder.PrinterName = "Office";
            Assert.Equal("Office", new SetBinder(Save(binder)).PrinterName);
        }

        [Fact]
        public void GetEditorSavesRemoteValuesOnlyForARemoteComputer()
        {
            GetBinder binder = Load<GetActivity, GetBinder>(new AmlParam());
            Assert.True(binder.IsLocal);
            Assert.Equal(string.Empty, binder.Password);
            binder.Variable = "printers";
            binder.Dataset = "ds";
            binder.IsRemote = true;
            binder.MachineName = "host1";
            binder.DomainName = "corp";
            binder.Username = "admin";
            binder.Password = null;
            Assert.Equal(string.Empty, binder.Password);
            binder.Password = "secret";

            GetBinder loaded = new GetBinder(Save(binder));
            Assert.Equal(MachineScopes.Remote, loaded.MachineScopes);
            Assert.False(loaded.IsLocal);
            Assert.Equal(new[] { "printers", "ds", "host1", "corp", "admin", "secret" },
                new[] { loaded.Variable, loaded.Dataset, loaded.MachineName, loaded.DomainName, loaded.Username, loaded.Password });

            loaded.IsLocal = true;
            loaded.IsRemote = false;
            AmlParam local = Save(loaded);
            Assert.Equal(MachineScopes.Local, local.GetEnum<MachineScopes>("MACHINESCOPE", true));
            Assert.False(local.Has("MACHINENAME") || local.Has("USERNAME") || local.Has("PASSWORD"));
            Assert.Equal("printers", local.GetString("VARIABLE"));
        }

        [Fact]
        public void PrintEditorKeepsDocumentPrinterAndCopies()
        {
            PrintBinder binder = Load<PrintActivity, PrintBinder>(new AmlParam());
            Assert.True(binder.IsDocument);
            Assert.Equal(PrintOnType.DefaultPrinter, binder.PrintOnType);
            binder.FileName = @"C:\report.pdf";
            binder.PrintOnType = PrintOnType.Specify;
            binder.PrinterName = "Office";
            binder.Copies = "2";

            PrintBinder loaded = new PrintBinder(Save(binder));
            Assert.Equal(PrinterType.Document, loaded.PrinterType);
            Assert.Equal(@"C:\report.pdf", loaded.FileName);
            Assert.Equal(PrintOnType.Specify, loaded.PrintOnType);
            Assert.Equal("Office", loaded.PrinterName);
            Assert.Equal("2", loaded.Copies);
        }

        [Theory]
        [InlineData(false, false)]
        [InlineData(false, true)]
        [InlineData(true, false)]
        [InlineData(true, true)]
        public void PrintBinderSavesOnlyTheChosenSourceAndPrinter(bool url, bool specify)
        {
            PrintBinder binder = new PrintBinder(new AmlParam());
            binder.FileName = "doc.txt";
            binder.Url = "http://example.invalid/page";
            binder.PrinterName = "Office";
            binder.IsUrl = url;
            binder.PrintOnType = specify ? PrintOnType.Specify : PrintOnType.DefaultPrinter;

            AmlParam saved = Save(binder);
            PrintBinder loaded = new PrintBinder(saved);
            Assert.Equal(url, loaded.IsUrl);
            Assert.Equal(!url, loaded.IsDocument);
            Assert.Equal(url ? string.Empty : "doc.txt", loaded.FileName);
            Assert.Equal(url ? "http://example.invalid/page" : string.Empty, loaded.Url);
            Assert.Equal(specify, saved.Has("PRINTERNAME"));
            Assert.Equal(specify ? PrintOnType.Specify : PrintOnType.DefaultPrinter, loaded.PrintOnType);
        }
    }
}
