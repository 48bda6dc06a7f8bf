/*
 * Round-trips the printer step binders. Delete and set keep one printer name. Get writes the
 * remote machine and account values only while the remote scope is chosen. Print saves only the
 * file or URL of the chosen source, and writes a printer name only when a specific printer is
 * chosen. Each binder comes from Host.Load or a direct constructor, is saved twice by Host.Save,
 * and is read back through a new binder or the raw parameters.
 */
using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Activities.Printer;
using BelveNex.Plugins.SystemPlugin.Binders.Printer;
using BelveNex.Plugins.SystemPlugin.Printer;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
    public class PrinterTests
    {
        [Fact]
        public void DeleteEditorKeepsThePrinterToDelete()
        {
            DeleteBinder binder = Host.Load<DeleteBinder>(typeof(DeleteActivity), Host.Params("PRINTERNAME", "Office"));
            Assert.Equal("Office", binder.PrinterName);
            binder.PrinterName = "Lab printer";
            Assert.Equal("Lab printer", Host.Save(binder).GetString("PRINTERNAME"));
        }

        [Fact]
        public void SetEditorKeepsThePrinterToMakeDefault()
        {
            SetBinder binder = Host.Load<SetBinder>(typeof(SetActivity), new AmlParam());
            // An empty load gives an empty printer name, not null.
            Assert.Equal(string.Empty, binder.PrinterName);
            binder.PrinterName = "Office";
            Assert.Equal("Office", new SetBinder(Host.Save(binder)).PrinterName);
        }

        [Fact]
        public void GetEditorSavesRemoteValuesOnlyForARemoteComputer()
        {
            GetBinder binder = Host.Load<GetBinder>(typeof(GetActivity), new AmlParam());
            Assert.True(binder.IsLocal);
            Assert.Equal(string.Empty, binder.Password);
            binder.Variable = "printers";
            binder.Dataset = "ds";
            binder.IsRemote = true;
            binder.MachineName = "host1";
            binder.DomainName = "corp";
            binder.Username = "admin";
            // Assigning null reads back as an empty string, the same value an empty load gives.
            binder.Password = null;
            Assert.Equal(string.Empty, binder.Password);
            binder.Password = "secret";

            GetBinder loaded = new GetBinder(Host.Save(binder));
            Assert.Equal(MachineScopes.Remote, loaded.MachineScopes);
            Assert.False(loaded.IsLocal);
            Assert.Equal(new[] { "printers", "ds", "host1", "corp", "admin", "secret" },
                new[] { loaded.Variable, loaded.Dataset, loaded.MachineName, loaded.DomainName, loaded.Username, loaded.Password });

            // Switching back to local makes the save omit the machine, user and password and keep
            // VARIABLE, with MACHINESCOPE read back as Local.
            loaded.IsLocal = true;
            loaded.IsRemote = false;
            AmlParam local = Host.Save(loaded);
            Assert.Equal(MachineScopes.Local, local.GetEnum<MachineScopes>("MACHINESCOPE", true));
            Assert.False(local.Has("MACHINENAME") || local.Has("USERNAME") || local.Has("PASSWORD"));
            Assert.Equal("printers", local.GetString("VARIABLE"));
        }

        [Fact]
        public void PrintEditorKeepsDocumentPrinterAndCopies()
        {
            PrintBinder binder = Host.Load<PrintBinder>(typeof(PrintActivity), new AmlParam());
            // An empty load starts on printing a document on the default printer.
            Assert.True(binder.IsDocument);
            Assert.Equal(PrintOnType.DefaultPrinter, binder.PrintOnType);
            binder.FileName = @"C:\report.pdf";
            binder.PrintOnType = PrintOnType.Specify;
            binder.PrinterName = "Office";
            binder.Copies = "2";

            PrintBinder loaded = new PrintBinder(Host.Save(binder));
            Assert.Equal(PrinterType.Document, loaded.PrinterType);
            Assert.Equal(@"C:\report.pdf", loaded.FileName);
            Assert.Equal(PrintOnType.Specify, loaded.PrintOnType);
            Assert.Equal("Office", loaded.PrinterName);
            Assert.Equal("2", loaded.Copies);
        }

        /// <summary>
        /// Covers all four combinations of source and printer choice. The source that was not
        /// chosen reads back empty, and PRINTERNAME is present exactly when a specific printer is
        /// chosen.
        /// </summary>
        [Theory]
        [InlineData(false, false)]
        [InlineData(false, true)]
        [InlineData(true, false)]
        [InlineData(true, true)]
        public void PrintBinderSavesOnlyTheChosenSourceAndPrinter(bool url, bool specify)
        {
            // The file name, URL and printer are all filled before the choice is made, so a value
            // saved for an option that was not chosen would show in the reload.
            PrintBinder binder = new PrintBinder(new AmlParam());
            binder.FileName = "doc.txt";
            binder.Url = "http://example.invalid/page";
            binder.PrinterName = "Office";
            binder.IsUrl = url;
            binder.PrintOnType = specify ? PrintOnType.Specify : PrintOnType.DefaultPrinter;

            AmlParam saved = Host.Save(binder);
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
