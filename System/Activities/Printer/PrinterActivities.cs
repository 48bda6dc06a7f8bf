using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Binders.Printer;

namespace BelveNex.Plugins.SystemPlugin.Activities.Printer
{
    /// <summary>Deletes a printer.</summary>
    [Activity(Action = typeof(PrinterAction), Binder = typeof(DeleteBinder))]
    public class DeleteActivity { }

    /// <summary>Lists the printers of this or another computer.</summary>
    [Activity(Action = typeof(PrinterAction), Binder = typeof(GetBinder))]
    public class GetActivity { }

    /// <summary>Prints a document or a URL.</summary>
    [Activity(Action = typeof(PrinterAction), Binder = typeof(PrintBinder))]
    public class PrintActivity { }

    /// <summary>Makes a printer the default one.</summary>
    [Activity(Action = typeof(PrinterAction), Binder = typeof(SetBinder))]
    public class SetActivity { }
}
