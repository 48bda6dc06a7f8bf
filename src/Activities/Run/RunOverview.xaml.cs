/*
 * Backs the overview editor for a run activity, filling the RunBinder in DataContext from either a
 * typed file path or an item picked in the start menu control. Both handlers overwrite the command
 * line, run type and startup folder, and a picked item also sets the window state, so the most
 * recent choice replaces earlier values. EditorInitialized gives the start menu control its data
 * from the presentation, and validation requires only that the run box has text.
 */
using System.IO;
using BelveNex.Plugins.SystemPlugin.Activities.Run;
using BelveNex.Plugins.SystemPlugin.Actions.Run;
using BelveNex.Plugins.SystemPlugin.Binders.Run;
using BelveNex.Plugins.SystemPlugin.UI.Actions;
using BelveNex.Plugins.SystemPlugin.UI.Controls;
using BelveNex.Plugins.SystemPlugin.UI.Run.StartMenu;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Plugins.UI.WPF;
using System.Windows;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Run
{
	[ActivityPresentation(Presents=typeof(RunActivity), AutowireBinder = true, EditorView = ActivityEditorView.Overview)]
	public partial class RunOverview
	{
		public RunOverview()
		{
			InitializeComponent();
			EditorInitialized += RunOverview_ActivityInitializing;
			ActivityValidating += RunOverview_ActivityValidating;
		}

		private RunBinder Binder {get{return (DataContext as RunBinder);}}

		private void txtRun_FileChanged(object sender, RoutedPropertyChangedEventArgs<string> e)
		{
			// The path is always wrapped in quotes, so C:\My Tools\a.exe stays one item on the
			// command line.
			Binder.CommandLine = "\"" + e.NewValue + "\"";

			string extension = null;
			try
			{
				// Exceptions here are swallowed, so a path that cannot be parsed falls through to
				// the default case.
				extension = Path.GetExtension(e.NewValue);
			}
			catch (System.Exception) { }
			// Traced: "Run.BAT" gives ".bat" and WaitForReturn, "tool.exe" gives Asynchronous, and
			// "notes.txt" or no extension gives WaitForCompletion.
			switch ((extension ?? string.Empty).ToLower())
			{
				case ".bat":
					Binder.RunAs = ApplicationRunType.WaitForReturn;
					break;
				case ".exe":
				case ".com":
					Binder.RunAs = ApplicationRunType.Asynchronous;
					break;
				default:
					Binder.RunAs = ApplicationRunType.WaitForCompletion;
					break;
			}

			string folder = null;
			try
			{
				folder = Path.GetDirectoryName(e.NewValue);
			}
			catch (System.Exception) { }
			// Each "%%" in the folder becomes " + ", so C:\a%%b is stored as C:\a + b.
			Binder.StartupFolder = (folder ?? string.Empty).Replace("%%", " + ");
		}

		private void StartMenu_ItemSelected(object sender, ShortcutSelectedEventArgs e)
		{
			if (e.Shortcut is StartMenuShortcut)
			{
				var shortcut = e.Shortcut as StartMenuShortcut;
				Binder.CommandLine = shortcut.Path ?? string.Empty;
				Binder.RunAs = ApplicationRunType.Asynchronous;
				if (shortcut.Arguments != null)
					Binder.CommandLine = "\"" + txtRun.Text + "\" " + shortcut.Arguments;
				Binder.StartupFolder = (shortcut.WorkingDirectory ?? string.Empty).Replace("%%", " + ");
				var x86ProgramFilesIndex = Binder.StartupFolder.IndexOf("%ProgramFiles(x86)%", System.StringComparison.InvariantCultureIgnoreCase);
				// Only the first case-insensitive match is swapped, so %programfiles(x86)%\App
				// becomes %Environ("ProgramFiles(x86)")%\App.
				if (x86ProgramFilesIndex >= 0)
					Binder.StartupFolder = Binder.StartupFolder.Remove(x86ProgramFilesIndex, "%ProgramFiles(x86)%".Length).Insert(x86ProgramFilesIndex, "%Environ(\"ProgramFiles(x86)\")%");
				// Both minimized show modes map to Minimized, and any mode not listed maps to
				// Normal.
				switch (shortcut.WindowStyle)
				{
					case Utilities.WinApi.Enum.SW.SW_HIDE:
						Binder.WindowState = WindowStateType.Hidden;
						break;
					case Utilities.WinApi.Enum.SW.SW_SHOWMINIMIZED:
					case Utilities.WinApi.Enum.SW.SW_SHOWMINNOACTIVE:
						Binder.WindowState = WindowStateType.Minimized;
						break;
					case Utilities.WinApi.Enum.SW.SW_MAXIMIZE:
						Binder.WindowState = WindowStateType.Maximized;
						break;
					default:
						Binder.WindowState = WindowStateType.Normal;
						break;
				}
			}
			else if (e.Shortcut is ControlPanelApplet)
			{
				var applet = e.Shortcut as ControlPanelApplet;
				Binder.CommandLine = applet.Target;
				Binder.RunAs = ApplicationRunType.Asynchronous;
				// Clearing the folder and resetting the window state keeps values from an earlier
				// shortcut from carrying over.
				Binder.StartupFolder = string.Empty;
				Binder.WindowState = WindowStateType.Normal;
			}
		}

		private void RunOverview_ActivityInitializing(object sender, EditorInitializedEventArgs args)
		{
			// The direct cast throws if Action is not a RunPresentation.
			ucStartMenu.DataContext = ((RunPresentation)Action).StartMenu;
		}

		private void RunOverview_ActivityValidating(object sender, ActivityValidateEventArgs args)
		{
			args.IsValid = false;

			if (!Validate(txtRun, !string.IsNullOrWhiteSpace(txtRun.Text), BelveNex.Resources.Plugins.SystemPlugin.R.ErrorRunMissingExeFile))
				return;

			args.IsValid = true;
		}
	}
}
