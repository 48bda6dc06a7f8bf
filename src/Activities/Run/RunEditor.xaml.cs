/*
 * A WPF property pane that edits a run activity: it copies the activity's parameters into its
 * controls, lets the user prefill them from a picked file, start-menu shortcut or control-panel
 * applet, checks the required fields, and writes the controls back as parameters. The constructor
 * hooks four pane events: initialization sets the control defaults and binds the start-menu
 * picker, ActivityChanged loads the controls, ActivityValidating blocks a save with a missing
 * field, and ActivityChanging writes the parameters. On load, most checkboxes are set from whether
 * a key exists or has a non-empty value; on save, most keys are written depending on whether their
 * control is enabled. Autoexpand runs after each load and after each shortcut pick, so sections
 * that hold non-default settings are shown open.
 */
using System;
using System.IO;
using BelveNex.Plugins.SystemPlugin.Actions.Run;
using BelveNex.Plugins.SystemPlugin.Activities.Run;
using BelveNex.Plugins.SystemPlugin.UI.Actions;
using BelveNex.Plugins.SystemPlugin.UI.Controls;
using BelveNex.Plugins.SystemPlugin.UI.Run.StartMenu;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Resources.Plugins.SystemPlugin;
using BelveNex.Utilities.WinApi.Enum;
using BelveNex.Plugins.UI.WPF.Controls;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Run
{
    [ActivityPresentation(Presents = typeof(RunActivity))]
    public partial class RunEditor : ActivityPropertyPane
    {
        public RunEditor()
        {
            // The handlers are attached after InitializeComponent, so the named controls they use
            // already exist when any of them runs.
            InitializeComponent();

            EditorInitialized += RunEditor_ActivityInitializing;
            ActivityChanged += RunEditor_ActivityChanged;
            ActivityValidating += RunPane_ActivityValidating;
            ActivityChanging += RunEditor_ActivityChanging;
        }

        /// <summary>
        /// Runs when the file picker reports a new path. The run type comes from the extension,
        /// compared in lower case so ".EXE" matches: ".bat" gives FromDos, ".exe" and ".com" give
        /// Plain, and anything else, including no extension, gives AsExplorer. Example:
        /// C:\Tools\build.bat sets FromDos and the startup folder C:\Tools.
        /// </summary>
        private void txtRun_FileChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<string> e)
        {
            // The whole path is wrapped in quotes, so the FILE text holds a quoted path rather
            // than the bare one.
            txtRun.Text = "\"" + e.NewValue + "\"";
            string strExtension = null;
            // A path that makes GetExtension throw leaves the extension null, which falls to the
            // AsExplorer default below.
            try { strExtension = Path.GetExtension(e.NewValue); } catch (Exception) { }
            switch ((strExtension ?? string.Empty).ToLower())
            {
                case ".bat":
                    cmbRunAppAs.SelectedValue = ApplicationRunType.FromDos;
                    break;
                case ".exe":
                case ".com":
                    cmbRunAppAs.SelectedValue = ApplicationRunType.Plain;
                    break;
                default:
                    cmbRunAppAs.SelectedValue = ApplicationRunType.AsExplorer;
                    break;

            }
            // A root path has no folder and an invalid path throws; both leave the folder empty.
            string strFolder = null;
            try { strFolder = Path.GetDirectoryName(e.NewValue); } catch (Exception) { }
            // Each "%%" becomes " + ", so a folder "A%%B" is shown as "A + B"; the shortcut
            // handler applies the same rewrite to its working directory.
            txtStartupFolder.Text = (strFolder ?? string.Empty).Replace("%%", " + ");
        }

        /// <summary>
        /// Handles a pick from the start-menu picker. Only StartMenuShortcut and ControlPanelApplet
        /// fill the fields; any other shortcut type leaves them unchanged but still runs
        /// Autoexpand.
        /// </summary>
        void StartMenu_ItemSelected(object sender, ShortcutSelectedEventArgs e)
        {
            if (e.Shortcut is StartMenuShortcut)
            {
                StartMenuShortcut shortcut = (e.Shortcut as StartMenuShortcut);
                // A null path becomes empty text; with null arguments the path stays unquoted.
                // Example: path C:\App\a.exe with arguments "-x" ends as "C:\App\a.exe" -x, in
                // quotes.
                txtRun.Text = shortcut.Path ?? string.Empty;
                cmbRunAppAs.SelectedValue = ApplicationRunType.Plain;
                // The path is quoted before the arguments, so a path with spaces stays one token.
                if (shortcut.Arguments != null)
                    txtRun.Text = "\"" + txtRun.Text + "\" " + shortcut.Arguments;
                txtStartupFolder.Text = (shortcut.WorkingDirectory ?? string.Empty).Replace("%%", " + ");
                // The search ignores case and runs after the "%%" rewrite; only the first match is
                // replaced. Example: "%programfiles(x86)%\Foo" becomes
                // %Environ("ProgramFiles(x86)")%\Foo.
                int index = txtStartupFolder.Text.IndexOf("%ProgramFiles(x86)%", StringComparison.InvariantCultureIgnoreCase);
                if (index >= 0)
                    txtStartupFolder.Text =
                        txtStartupFolder.Text.
                            Remove(index, "%ProgramFiles(x86)%".Length)
                            .Insert(index, "%Environ(\"ProgramFiles(x86)\")%");

                // Maps the shortcut's show command to a window state: both minimized commands give
                // MinimizeWindow, and every command not listed, such as a normal show, gives
                // ShowWindow.
                switch (shortcut.WindowStyle)
                {
                    case SW.HIDE:
                        cmbWindowState.SelectedValue = WindowStateType.HideWindow;
                        break;
                    case SW.SHOWMINNOACTIVE:
                    case SW.SHOWMINIMIZED:
                        cmbWindowState.SelectedValue = WindowStateType.MinimizeWindow;
                        break;
                    case SW.SHOWMAXIMIZED:
                        cmbWindowState.SelectedValue = WindowStateType.MaximizeWindow;
                        break;
                    default:
                        cmbWindowState.SelectedValue = WindowStateType.ShowWindow;
                        break;
                }
            }
            else if (e.Shortcut is ControlPanelApplet)
            {
                // The as-cast cannot yield null here because the is-check above already passed. An
                // applet supplies only a target, so the folder and window state are reset rather
                // than left from an earlier pick.
                ControlPanelApplet shortcut = (e.Shortcut as ControlPanelApplet);
                txtRun.Text = shortcut.Target;
                cmbRunAppAs.SelectedValue = ApplicationRunType.Plain;
                txtStartupFolder.Text = string.Empty;
                cmbWindowState.SelectedValue = WindowStateType.ShowWindow;
            }
            Autoexpand();
        }

        /// <summary>
        /// Opens or closes each section from its current values: General is always opened, and each
        /// other section opens only when at least one of its settings differs from the
        /// initialization defaults, so a section can also be collapsed by this call.
        /// </summary>
        void Autoexpand()
        {
            expGeneral.IsExpanded = true;
            // Waiting for input is the default, so this section opens only when another wait
            // choice, the return code or the timeout is set.
            expWait.IsExpanded = rbWaitNo.IsChecked == true || rbWaitComplete.IsChecked == true || cbPopulateReturnCode.IsChecked == true || cbTerminateAfter.IsChecked == true;
            expData.IsExpanded = cbPopulatePid.IsChecked == true || cbPopulateDs.IsChecked == true || cbPopulateWinClass.IsChecked == true || cbPopulateWinHandle.IsChecked == true || cbPopulateWinTitle.IsChecked == true;
            // The unboxing cast needs cmbRunAppAs.SelectedValue to hold an ApplicationRunType; a
            // null value would throw here.
            expAdvanced.IsExpanded = (ApplicationRunType)cmbRunAppAs.SelectedValue != ApplicationRunType.Plain || cbCaptureOutputToVar.IsChecked == true || cbCaptureOutputToFile.IsChecked == true || cbCaptureStderrToVar.IsChecked == true || cbCaptureStderrToFile.IsChecked == true;
        }

        /// <summary>
        /// These defaults match what a missing key means on load and save: ShowWindow and Plain
        /// write no key, and waiting for input is assumed when WAITFORINPUT is absent.
        /// </summary>
        void RunEditor_ActivityInitializing(object sender, EditorInitializedEventArgs args)
        {
            rbWaitInput.IsChecked = true;
            cmbWindowState.SelectedValue = WindowStateType.ShowWindow;
            cmbRunAppAs.SelectedValue = ApplicationRunType.Plain;
            cmbTerminateScale.SelectedValue = TimeScaleType.Minutes;

            expGeneral.IsExpanded = true;
            expWait.IsExpanded = false;
            expData.IsExpanded = false;
            expAdvanced.IsExpanded = false;

            // The cast throws InvalidCastException if Action is not a RunPresentation.
            ucStartMenu.DataContext = ((RunPresentation)Action).StartMenu;
        }

        void RunEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            var parameters = args.Parameters;
            txtRun.Text = parameters.GetString("FILE");
            cbSingleInstance.IsChecked = parameters.GetBoolean("SINGLEINSTANCE");
            // When SINGLEINSTANCE is false, cbCompareByName is not touched and keeps the state it
            // had before this load.
            if (cbSingleInstance.IsChecked == true)
                cbCompareByName.IsChecked = parameters.GetBoolean("COMPAREBYNAME");
            cmbWindowState.SelectedValue = parameters.GetEnum<WindowStateType>("WINDOWSTARTUP", false);
            txtStartupFolder.Text = parameters.GetString("DEFAULTFOLDER");

            // WAITFORINPUT defaults to true, so a missing key means wait for input. WAITFOREND is
            // checked afterwards, so it wins if both are set. The pane serves step after step, so
            // the default is set first.
            rbWaitInput.IsChecked = true;
            if (!parameters.GetBoolean("WAITFORINPUT", true))
                rbWaitNo.IsChecked = true;
            if (parameters.GetBoolean("WAITFOREND"))
                rbWaitComplete.IsChecked = true;
            // The assignment inside the condition sets the checkbox from whether the key exists;
            // the text is read only when it does, otherwise the combo keeps its earlier text. The
            // timeout block below works the same way with a boolean key.
            if ((cbPopulateReturnCode.IsChecked = parameters.Has("RESULTVARIABLE")) == true)
                cmbPopulateReturnCode.Text = parameters.GetString("RESULTVARIABLE");
            if ((cbTerminateAfter.IsChecked = parameters.GetBoolean("TERMINATEAFTERTIMEOUT")) == true)
            {
                txtTerminateAfter.Text = parameters.GetString("TERMINATEAFTERTIMEOUTLENGTH");
                cmbTerminateScale.SelectedValue = parameters.GetString("TERMINATEAFTERTIMEOUTSCALE").GetFromParameter<TimeScaleType>();
            }

            // Each line stores the variable name in the control first, then checks the box only
            // when that name is non-empty. Example: PROCESSIDVARIABLE "pid" fills the combo with
            // pid and checks cbPopulatePid.
            cbPopulatePid.IsChecked = !string.IsNullOrEmpty(cmbPopulatePid.Text = parameters.GetString("PROCESSIDVARIABLE"));
            cbPopulateDs.IsChecked = !string.IsNullOrEmpty(txtPopulateDs.Text = parameters.GetString("RESULTDATASET"));
            cbPopulateWinClass.IsChecked = !string.IsNullOrEmpty(cmbPopulateWinClass.Text = parameters.GetString("WINDOWCLASSVARIABLE"));
            cbPopulateWinHandle.IsChecked = !string.IsNullOrEmpty(cmbPopulateWinHandle.Text = parameters.GetString("WINDOWHANDLEVARIABLE"));
            cbPopulateWinTitle.IsChecked = !string.IsNullOrEmpty(cmbPopulateWinTitle.Text = parameters.GetString("WINDOWTITLEVARIABLE"));

            // DOS is applied after ASEXPLORER, so DOS wins if an activity has both. With neither
            // key present, the run type is Plain.
            cmbRunAppAs.SelectedValue = ApplicationRunType.Plain;
            if (parameters.Has("ASEXPLORER"))
                cmbRunAppAs.SelectedValue = ApplicationRunType.AsExplorer;
            if (parameters.Has("DOS"))
                cmbRunAppAs.SelectedValue = ApplicationRunType.FromDos;

            // The capture fields use the same store-then-check pattern; the overwrite flags below
            // are read on their own, whether or not a file name is present.
            cbCaptureOutputToVar.IsChecked = !string.IsNullOrEmpty(cmbCaptureOutputToVar.Text = parameters.GetString("OUTPUTVARIABLE"));
            cbCaptureOutputToFile.IsChecked = !string.IsNullOrEmpty(txtCaptureOutputToFile.Text = parameters.GetString("OUTPUTFILE"));
            cbCaptureStderrToVar.IsChecked = !string.IsNullOrEmpty(cmbCaptureStderrToVar.Text = parameters.GetString("ERRORVARIABLE"));
            cbCaptureStderrToFile.IsChecked = !string.IsNullOrEmpty(txtCaptureStderrToFile.Text = parameters.GetString("ERRORFILE"));
            cbOverwriteOutputFile.IsChecked = parameters.GetBoolean("OVERWRITEOUTPUTFILE");
            cbOverwriteStderrFile.IsChecked = parameters.GetBoolean("OVERWRITEERRORFILE");
            Autoexpand();
        }

        /// <summary>
        /// Writes the controls back into the parameter set, the reverse of
        /// RunEditor_ActivityChanged; most optional keys are written only when their input control
        /// is enabled.
        /// </summary>
        void RunEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            var parameters = args.Parameters;
            parameters.Set("FILE", txtRun.Text);
            parameters.Set("SINGLEINSTANCE", cbSingleInstance.IsChecked == true);
            if (cbCompareByName.IsEnabled)
                parameters.Set("COMPAREBYNAME", cbCompareByName.IsChecked == true);
            // ShowWindow is left out because a load with no WINDOWSTARTUP key is treated as
            // showing the window.
            if ((WindowStateType)cmbWindowState.SelectedValue != WindowStateType.ShowWindow)
                parameters.Set("WINDOWSTARTUP", ((WindowStateType)cmbWindowState.SelectedValue));
            parameters.Set("DEFAULTFOLDER", txtStartupFolder.Text, false);
            // WAITFORINPUT is written only as false, since a missing key loads as true; WAITFOREND
            // is written either way.
            if (rbWaitNo.IsChecked == true)
                parameters.Set("WAITFORINPUT", false, true);
            parameters.Set("WAITFOREND", rbWaitComplete.IsChecked == true);
            if (cmbPopulateReturnCode.IsEnabled)
                parameters.Set("RESULTVARIABLE", cmbPopulateReturnCode.Text);
            // The three timeout keys are written together; the scale goes through GetParameter,
            // which the load reverses with GetFromParameter.
            if (txtTerminateAfter.IsEnabled)
            {
                parameters.Set("TERMINATEAFTERTIMEOUT", true);
                parameters.Set("TERMINATEAFTERTIMEOUTLENGTH", txtTerminateAfter.Text);
                parameters.Set("TERMINATEAFTERTIMEOUTSCALE", ((TimeScaleType)cmbTerminateScale.SelectedValue).GetParameter());
            }

            if (cmbPopulatePid.IsEnabled)
                parameters.Set("PROCESSIDVARIABLE", cmbPopulatePid.Text);
            if (txtPopulateDs.IsEnabled)
                parameters.Set("RESULTDATASET", txtPopulateDs.Text);
            if (cmbPopulateWinClass.IsEnabled)
                parameters.Set("WINDOWCLASSVARIABLE", cmbPopulateWinClass.Text);
            if (cmbPopulateWinHandle.IsEnabled)
                parameters.Set("WINDOWHANDLEVARIABLE", cmbPopulateWinHandle.Text);
            if (cmbPopulateWinTitle.IsEnabled)
                parameters.Set("WINDOWTITLEVARIABLE", cmbPopulateWinTitle.Text);

            // Plain writes neither key, which loads back as Plain; this method writes at most one
            // of the two keys, so DOS taking priority on load matters only when both arrive from
            // elsewhere.
            switch ((ApplicationRunType)cmbRunAppAs.SelectedValue)
            {
                case ApplicationRunType.AsExplorer:
                    parameters.Set("ASEXPLORER", true);
                    break;
                case ApplicationRunType.FromDos:
                    parameters.Set("DOS", true);
                    break;
            }

            if (cmbCaptureOutputToVar.IsEnabled)
                parameters.Set("OUTPUTVARIABLE", cmbCaptureOutputToVar.Text);
            // The overwrite flag is stored only together with its file name, and the stderr block
            // below does the same.
            if (txtCaptureOutputToFile.IsEnabled)
            {
                parameters.Set("OUTPUTFILE", txtCaptureOutputToFile.Text);
                parameters.Set("OVERWRITEOUTPUTFILE", cbOverwriteOutputFile.IsChecked == true);
            }

            if (cmbCaptureStderrToVar.IsEnabled)
                parameters.Set("ERRORVARIABLE", cmbCaptureStderrToVar.Text);
            if (txtCaptureStderrToFile.IsEnabled)
            {
                parameters.Set("ERRORFILE", txtCaptureStderrToFile.Text);
                parameters.Set("OVERWRITEERRORFILE", cbOverwriteStderrFile.IsChecked == true);
            }
        }

        /// <summary>
        /// Checks the required fields in a fixed order and stops at the first one that fails, so
        /// only one missing field is reported per attempt. IsValid starts false so every early
        /// return leaves the activity invalid; a disabled field is skipped, and text made only of
        /// whitespace counts as missing.
        /// </summary>
        void RunPane_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            args.IsValid = false;

            if (!Validate(txtRun, !string.IsNullOrWhiteSpace(txtRun.Text), R.ErrorRunMissingExeFile))
                return;

            if (cmbPopulateReturnCode.IsEnabled && !Validate(cmbPopulateReturnCode, !string.IsNullOrWhiteSpace(cmbPopulateReturnCode.Text), R.ErrorRunMissingReturnCode))
                return;

            if (txtTerminateAfter.IsEnabled && !Validate(txtTerminateAfter, !string.IsNullOrWhiteSpace(txtTerminateAfter.Text), R.ErrorRunMissingTerminateAfter))
                return;

            if (cmbPopulatePid.IsEnabled && !Validate(cmbPopulatePid, !string.IsNullOrWhiteSpace(cmbPopulatePid.Text), R.ErrorRunMissingPid))
                return;

            if (txtPopulateDs.IsEnabled && !Validate(txtPopulateDs, !string.IsNullOrWhiteSpace(txtPopulateDs.Text), R.ErrorRunMissingDs))
                return;

            if (cmbPopulateWinClass.IsEnabled && !Validate(cmbPopulateWinClass, !string.IsNullOrWhiteSpace(cmbPopulateWinClass.Text), R.ErrorRunMissingWinClass))
                return;

            if (cmbPopulateWinHandle.IsEnabled && !Validate(cmbPopulateWinHandle, !string.IsNullOrWhiteSpace(cmbPopulateWinHandle.Text), R.ErrorRunMissingWinHandle))
                return;

            if (cmbPopulateWinTitle.IsEnabled && !Validate(cmbPopulateWinTitle, !string.IsNullOrWhiteSpace(cmbPopulateWinTitle.Text), R.ErrorRunMissingWinTitle))
                return;

            if (cmbCaptureOutputToVar.IsEnabled && !Validate(cmbCaptureOutputToVar, !string.IsNullOrWhiteSpace(cmbCaptureOutputToVar.Text), R.ErrorRunMissingCaptureVar))
                return;

            if (txtCaptureOutputToFile.IsEnabled && !Validate(txtCaptureOutputToFile, !string.IsNullOrWhiteSpace(txtCaptureOutputToFile.Text), R.ErrorRunMissingCaptureFile))
                return;

            // The stderr checks reuse the messages of the matching output checks, so both report
            // the same wording.
            if (cmbCaptureStderrToVar.IsEnabled && !Validate(cmbCaptureStderrToVar, !string.IsNullOrWhiteSpace(cmbCaptureStderrToVar.Text), R.ErrorRunMissingCaptureVar))
                return;

            if (txtCaptureStderrToFile.IsEnabled && !Validate(txtCaptureStderrToFile, !string.IsNullOrWhiteSpace(txtCaptureStderrToFile.Text), R.ErrorRunMissingCaptureFile))
                return;

            // Reached only when every enabled check above passed.
            args.IsValid = true;
        }
    }
}
