/*
 * Declares empty marker classes that the activity classes name in their Activity attributes,
 * grouping steps by system area.
 */
namespace BelveNex.Plugins.SystemPlugin.Actions
{
    public class ClipboardAction { }
    public class ComputerAction { }
    public class EnvironmentVariablesAction { }
    public class LogEventAction { }
    public class PrinterAction { }
    public class ProcessesAction { }
    public class RegistryAction { }
    public class RunAction { }
    public class ServicesAction { }
    public class TimerAction { }
    public class WMIAction { }
}
