/*
 * Property pane tied to ClearActivity through ActivityPresentation; it hooks the three activity
 * events, but its handlers read no input and save no settings.
 */
using System.Windows;
using System.Windows.Controls;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.SystemPlugin.Activities.Clipboard;
using BelveNex.Resources.Plugins.SystemPlugin;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Clipboard
{
	/// <summary>
	/// Interaction logic for ClearEditor.xaml
	/// </summary>
	[ActivityPresentation(Presents=typeof(ClearActivity))]
	public partial class ClearEditor : ActivityPropertyPane
	{

		#region Methods

		public ClearEditor()
		{
			// Loads the controls declared in ClearEditor.xaml before any event handler is
			// attached.
			this.InitializeComponent();

			// Setup our ActivityChange handlers
			this.ActivityChanged += this.ClearEditor_ActivityChanged;
			this.ActivityChanging += this.ClearEditor_ActivityChanging;
			this.ActivityValidating += this.ClearEditor_ActivityValidating;
		}

		private void ClearEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
		{
			// Reports valid unconditionally, since no control is checked, so this pane never fails
			// validation.
			args.IsValid = true;
		}

		/// <summary>
		/// This handler writes nothing into args.Parameters when the activity is about to change.
		/// </summary>
		private void ClearEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
		{
		}

		/// <summary>
		/// No binder is taken from args here, so the pane keeps no per-activity state.
		/// </summary>
		private void ClearEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
		{

		}

		#endregion
	}
}
