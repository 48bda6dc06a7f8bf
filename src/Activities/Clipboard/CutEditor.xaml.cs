/*
 * Property pane tied to CutActivity through ActivityPresentation; it hooks the three activity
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
	/// Interaction logic for CutEditor.xaml
	/// </summary>
	[ActivityPresentation(Presents=typeof(CutActivity))]
	public partial class CutEditor : ActivityPropertyPane
	{

		#region Methods

		public CutEditor()
		{
			// Loads the controls declared in CutEditor.xaml before any event handler is attached.
			this.InitializeComponent();

			// Setup our ActivityChange handlers
			this.ActivityChanged += this.CutEditor_ActivityChanged;
			this.ActivityChanging += this.CutEditor_ActivityChanging;
			this.ActivityValidating += this.CutEditor_ActivityValidating;
		}

		private void CutEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
		{
			// Reports valid unconditionally, since no control is checked, so this pane never fails
			// validation.
			args.IsValid = true;
		}

		/// <summary>
		/// This handler writes nothing into args.Parameters when the activity is about to change.
		/// </summary>
		private void CutEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
		{

		}

		/// <summary>
		/// No binder is taken from args here, so the pane keeps no per-activity state.
		/// </summary>
		private void CutEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
		{

		}

		#endregion
	}
}
