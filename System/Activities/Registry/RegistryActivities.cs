using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Binders.Registry;

namespace BelveNex.Plugins.SystemPlugin.Activities.Registry
{
    /// <summary>Creates a registry key.</summary>
    [Activity(Action = typeof(RegistryAction), Binder = typeof(CreateKeyBinder))]
    public class CreateKeyActivity { }

    /// <summary>Creates a value under a registry key.</summary>
    [Activity(Action = typeof(RegistryAction), Binder = typeof(CreateValueBinder))]
    public class CreateValueActivity { }

    /// <summary>Deletes a registry key.</summary>
    [Activity(Action = typeof(RegistryAction), Binder = typeof(DeleteKeyBinder))]
    public class DeleteKeyActivity { }

    /// <summary>Deletes a value of a registry key.</summary>
    [Activity(Action = typeof(RegistryAction), Binder = typeof(DeleteValueBinder))]
    public class DeleteValueActivity { }

    /// <summary>Gets the values of a registry key into a dataset.</summary>
    [Activity(Action = typeof(RegistryAction), Binder = typeof(GetValueBinder))]
    public class GetValueActivity { }

    /// <summary>Loops over the values of a registry key.</summary>
    [Activity(Action = typeof(RegistryAction), Binder = typeof(LoopValuesBinder))]
    public class LoopValuesActivity { }

    /// <summary>Reads one value of a registry key into a variable.</summary>
    [Activity(Action = typeof(RegistryAction), Binder = typeof(ReadValueBinder))]
    public class ReadValueActivity { }

    /// <summary>Renames a registry key.</summary>
    [Activity(Action = typeof(RegistryAction), Binder = typeof(RenameKeyBinder))]
    public class RenameKeyActivity { }

    /// <summary>Renames a value of a registry key.</summary>
    [Activity(Action = typeof(RegistryAction), Binder = typeof(RenameValueBinder))]
    public class RenameValueActivity { }
}
