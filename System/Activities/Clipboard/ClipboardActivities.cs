using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Binders.Clipboard;

namespace BelveNex.Plugins.SystemPlugin.Activities.Clipboard
{
	/// <summary>Empties the clipboard; it has no parameters.</summary>
	[Activity(Action = typeof(ClipboardAction))]
	public class ClearActivity { }

	/// <summary>Copies the selection to the clipboard; it has no parameters.</summary>
	[Activity(Action = typeof(ClipboardAction))]
	public class CopyActivity { }

	/// <summary>Cuts the selection to the clipboard; it has no parameters.</summary>
	[Activity(Action = typeof(ClipboardAction))]
	public class CutActivity { }

	/// <summary>Pastes the clipboard; it has no parameters.</summary>
	[Activity(Action = typeof(ClipboardAction))]
	public class PasteActivity { }

	/// <summary>Reads the clipboard's text into a variable.</summary>
	[Activity(Action = typeof(ClipboardAction), Binder = typeof(GetBinder))]
	public class GetActivity { }

	/// <summary>Puts a text on the clipboard.</summary>
	[Activity(Action = typeof(ClipboardAction), Binder = typeof(SetBinder))]
	public class SetActivity { }
}
