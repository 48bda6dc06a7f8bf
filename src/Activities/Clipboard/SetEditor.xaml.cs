using System.Windows;
using System.Windows.Controls;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.SystemPlugin.Activities.Clipboard;
using BelveNex.Plugins.SystemPlugin.Binders.Clipboard;
using BelveNex.Resources.Plugins.SystemPlugin;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Clipboard
{
	/// <summary>
	/// Interaction logic for SetEditor.xaml
	/// </summary>
	[ActivityPresentation(Presents=typeof(SetActivity))]
	public partial class SetEditor : ActivityPropertyPane
	{
		#region Properties

		public SetBinder Binder
		{
			get { return (SetBinder)this.DataContext; }
			set { this.DataContext = value; }
		}

		#endregion Properties

		#region Methods

		public SetEditor()
		{
			this.InitializeComponent();

			// Setup our ActivityChange handlers
			this.ActivityChanged += this.SetEditor_ActivityChanged;
			this.ActivityChanging += this.SetEditor_ActivityChanging;
			this.ActivityValidating += this.SetEditor_ActivityValidating;
		}

		private void SetEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
		{
			// Do some error checking

			// Always start off by setting to false
			args.IsValid = false;

			// Make sure these text box's have some input
			if ( !base.Validate(this.txtMessage, !string.IsNullOrEmpty(txtMessage.Text), R.ErrorMissingText)) return;

			// We passed all of the tests so we are valid
			args.IsValid = true;
		}

		private void SetEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
		{
			// Save the binder
			this.Binder.Save( args.Parameters, this );
		}

		private void SetEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
		{
			// swap the binder
			this.Binder = ( args.Binder as SetBinder );

			// Make sure the General Settings expander is open
			this.expGeneral.IsExpanded = true;
		}

		#endregion
	}
}
