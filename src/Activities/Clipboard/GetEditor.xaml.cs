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
	/// Interaction logic for GetEditor.xaml
	/// </summary>
	[ActivityPresentation(Presents=typeof(GetActivity))]
	public partial class GetEditor : ActivityPropertyPane
	{
		#region Properties

		public GetBinder Binder
		{
			get { return (GetBinder)this.DataContext; }
			set { this.DataContext = value; }
		}

		#endregion Properties

		#region Methods

		public GetEditor()
		{
			this.InitializeComponent();

			// Setup our ActivityChange handlers
			this.ActivityChanged += this.GetEditor_ActivityChanged;
			this.ActivityChanging += this.GetEditor_ActivityChanging;
			this.ActivityValidating += this.GetEditor_ActivityValidating;
		}

		private void GetEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
		{
			// Do some error checking

			// Always start off by setting to false
			args.IsValid = false;

			// Make sure the variable box has some input
			if ( !base.Validate(this.cmbDestVar, !string.IsNullOrEmpty(cmbDestVar.Text), R.ErrorSpecifyVariable)) return;

			// We passed all of the tests so we are valid
			args.IsValid = true;
		}

		private void GetEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
		{
			// Save the binder
			this.Binder.Save( args.Parameters, this );
		}

		private void GetEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
		{
			// swap the binder
			this.Binder = ( args.Binder as GetBinder );

			// Make sure the General Settings expander is open
			this.expGeneral.IsExpanded = true;
		}

		#endregion
	}
}
