/*
 * Property pane tied to PasteActivity through ActivityPresentation; it hooks the three activity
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
	/// Interaction logic for PasteEditor.xaml
	/// </summary>
	[ActivityPresentation(Presents=typeof(PasteActivity))]
	public partial class PasteEditor : ActivityPropertyPane
	{

		#region Methods

		public PasteEditor()
		{
			// Loads the controls declared in PasteEditor.xaml before any event handler is
			// attached.
			this.InitializeComponent();

			// Setup our ActivityChange handlers
			this.ActivityChanged += this.PasteEditor_ActivityChanged;
			this.ActivityChanging += this.PasteEditor_ActivityChanging;
			this.ActivityValidating += this.PasteEditor_ActivityValidating;
		}

		private void PasteEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
		{
			// Reports valid unconditionally, since no control is checked, so this pane never fails
			// validation.
			args.IsValid = true;
		}

		/// <summary>
		/// This handler writes nothing into args.Parameters when the activity is about to change.
		/// </summary>
		private void PasteEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
		{

		}

		/// <summary>
		/// No binder is taken from args here, so the pane keeps no per-activity state.
		/// </summary>
		private void PasteEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
		{

		}

		#endregion
	}
}
