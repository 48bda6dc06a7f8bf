/*
 * Edits a StartActivity through a StartBinder kept as the DataContext. ActivityChanged installs
 * the binder and opens the session expander, ActivityValidating requires a session name, and
 * ActivityChanging has the binder save into the event's parameters.
 */
using System;

using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;

using BelveNex.Resources.Plugins.SystemPlugin;
using BelveNex.Plugins.SystemPlugin.Activities.Timer;
using BelveNex.Plugins.SystemPlugin.Binders.Timer;
using ActivityPresentationAttribute = BelveNex.Plugins.UI.ActivityPresentationAttribute;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Timer
{
	/// <summary>
	/// Interaction logic for StartEditor.xaml
	/// </summary>
	[ActivityPresentation(Presents = typeof(StartActivity))]
	public partial class StartEditor : ActivityPropertyPane
	{
		public StartEditor()
		{
			InitializeComponent();

			this.ActivityChanged += StartEditor_ActivityChanged;
			this.ActivityChanging += StartEditor_ActivityChanging;
			this.ActivityValidating += StartEditor_ActivityValidating;
		}

		public StartBinder Binder
		{
			// A hard cast: a DataContext of another non-null type throws instead of giving null.
			get { return (StartBinder)this.DataContext; }
			set { this.DataContext = value; }
		}

		void StartEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
		{
			// Starts false so the early return reports invalid. Only empty text fails, so a
			// whitespace-only session passes.
			args.IsValid = false;
			if (!this.Validate(txtSession, !String.IsNullOrEmpty(txtSession.Text), R.ErrorTimerMissingSession)) return;
			args.IsValid = true;
		}

		void StartEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
		{
			// Binder must already have been set by the ActivityChanged handler.
			Binder.Save(args.Parameters, this);
		}

		void StartEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
		{
			Binder = args.Binder as StartBinder;
			this.expSession.IsExpanded = true;
		}
	}
}
