/*
 * Edits a ReadActivity through a ReadBinder kept as the DataContext. ActivityChanged installs the
 * binder and opens the session expander, ActivityValidating requires a variable and a session, and
 * ActivityChanging has the binder save into the event's parameters.
 */
using System;
using System.Windows;

using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;

using BelveNex.Resources.Plugins.SystemPlugin;
using BelveNex.Plugins.SystemPlugin.Activities.Timer;
using BelveNex.Plugins.SystemPlugin.Binders.Timer;
using ActivityPresentationAttribute = BelveNex.Plugins.UI.ActivityPresentationAttribute;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Timer
{
	/// <summary>
	/// Interaction logic for ReadEditor.xaml
	/// </summary>
	[ActivityPresentation(Presents = typeof(ReadActivity))]
	public partial class ReadEditor : ActivityPropertyPane
	{
		public ReadEditor()
		{
			InitializeComponent();

			this.ActivityChanged += ReadEditor_ActivityChanged;
			this.ActivityChanging += ReadEditor_ActivityChanging;
			this.ActivityValidating += ReadEditor_ActivityValidating;
		}

		public ReadBinder Binder
		{
			// A hard cast, so a DataContext of another non-null type throws. Null passes through
			// as null.
			get { return (ReadBinder)this.DataContext; }
			set { this.DataContext = value; }
		}
		
		void ReadEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
		{
			// Starts false so an early return reports invalid. The variable is checked before the
			// session. Only empty text fails, so "  " passes.
			args.IsValid = false;
			if (!this.Validate(cmbVariableName, !String.IsNullOrEmpty(cmbVariableName.Text), R.ErrorTimerMissingVariable)) return;
			if (!this.Validate(cmbTimerSession, !String.IsNullOrEmpty(cmbTimerSession.Text), R.ErrorTimerMissingSession)) return;
			args.IsValid = true;
		}

		void ReadEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
		{
			// Relies on ActivityChanged having set Binder.
			Binder.Save(args.Parameters, this);
		}

		void ReadEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
		{
			Binder = args.Binder as ReadBinder;
			this.expSession.IsExpanded = true;
		}
	}
}
