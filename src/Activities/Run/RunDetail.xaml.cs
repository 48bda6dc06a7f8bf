/*
 * Backs the detail editor for a run activity, reading its settings from the RunBinder set as
 * DataContext. The constructor ties Autoexpand to ActivityChanged, so the wait, data and advanced
 * expanders open or close to match the binder each time the activity changes. ActivityValidating
 * walks the enabled inputs in a fixed order and ends at the first one that fails, so the activity
 * is marked valid only when every enabled input has text.
 */
using BelveNex.Plugins.SystemPlugin.Activities.Run;
using BelveNex.Plugins.SystemPlugin.Actions.Run;
using BelveNex.Plugins.SystemPlugin.Binders.Run;
using BelveNex.Resources.Plugins.SystemPlugin;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using System.Windows;
using IValidatingControl = BelveNex.Plugins.UI.WPF.Controls.IValidatingControl;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Run
{
	[ActivityPresentation(Presents = typeof (RunActivity), EditorView = ActivityEditorView.Detail, AutowireBinder = true)]
	public partial class RunDetail
	{
		public RunDetail()
		{
			InitializeComponent();

			ActivityChanged += RunDetail_ActivityChanged;
			ActivityValidating += RunDetail_ActivityValidating;
		}

		/// <summary>
		/// Yields null when DataContext is not a RunBinder, and Autoexpand reads it without a null
		/// check, so a binder must be in place before ActivityChanged fires.
		/// </summary>
		private RunBinder Binder
		{
			get { return DataContext as RunBinder; }
		}

		private void Autoexpand()
		{
			// Each expander is set both ways, so a section whose options are all off is collapsed
			// again on every change, even if the user opened it.
			expWait.IsExpanded = Binder.PostRun == PostRunAction.WaitForReturn ||
			                     Binder.PostRun == PostRunAction.TerminateAfterTimeout ||
			                     Binder.PopulateExitCode ||
			                     Binder.TerminateProcess;
			expData.IsExpanded = Binder.PopulateProcessId ||
			                     Binder.PopulateDataset ||
			                     Binder.PopulateWindowClass ||
			                     Binder.PopulateWindowHandle ||
			                     Binder.PopulateWindowTitle;
			// Any run type other than Asynchronous counts as an advanced setting that opens this
			// section.
			expAdvanced.IsExpanded = Binder.RunAs != ApplicationRunType.Asynchronous ||
			                         Binder.CaptureStdOutToVariable ||
			                         Binder.CaptureStdOutToFile ||
			                         Binder.CaptureStdErrToVariable ||
			                         Binder.CaptureStdErrToFile;
		}

		private void RunDetail_ActivityChanged(object sender, ActivityChangedEventArgs args)
		{
			Autoexpand();
		}

		private void RunDetail_ActivityValidating(object sender, ActivityValidateEventArgs args)
		{
			// Starting at false means every early return below leaves the activity invalid.
			args.IsValid = false;

			// A disabled control is skipped, so an input needs text only while its option enables
			// it; when Validate returns false the method returns at once and later inputs are not
			// checked.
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

			// The stderr checks reuse the stdout error messages.
			if (cmbCaptureStderrToVar.IsEnabled && !Validate(cmbCaptureStderrToVar, !string.IsNullOrWhiteSpace(cmbCaptureStderrToVar.Text), R.ErrorRunMissingCaptureVar))
				return;

			if (txtCaptureStderrToFile.IsEnabled && !Validate(txtCaptureStderrToFile, !string.IsNullOrWhiteSpace(txtCaptureStderrToFile.Text), R.ErrorRunMissingCaptureFile))
				return;

			args.IsValid = true;
		}
	}
}
