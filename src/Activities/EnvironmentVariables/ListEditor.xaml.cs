/*
 * A list activity needs a single input, a dataset name typed into a text box. It follows the
 * shared editor cycle: ActivityChanged installs the host's binder as DataContext,
 * ActivityValidating rejects a blank dataset, and ActivityChanging saves through the binder.
 */
namespace BelveNex.Plugins.SystemPlugin.UI.Activities.EnvironmentVariables
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using BelveNex.Plugins.UI;
	using BelveNex.Plugins.UI.WPF;
	using BelveNex.Plugins.UI.WPF.Controls;
	using BelveNex.Plugins.SystemPlugin.Activities.EnvironmentVariables;
	using BelveNex.Plugins.SystemPlugin.Binders.EnvironmentVariables;
	using BelveNex.Plugins.SystemPlugin.Binders.EnvironmentVariables;
	using BelveNex.Plugins.UI.WPF;

	/// <summary>
	/// Interaction logic for ListEditor.xaml
	/// </summary>
	[ActivityPresentation(Presents = typeof(ListActivity))]
	public partial class ListEditor : ActivityPropertyPane
	{
		public ListEditor()
		{
			this.InitializeComponent();

			this.ActivityChanged += ListEditor_ActivityChanged;
			this.ActivityChanging += ListEditor_ActivityChanging;
			this.ActivityValidating += ListEditor_ActivityValidating;
		}

		public ListBinder Binder
		{
			get { return this.DataContext as ListBinder; }
			set { this.DataContext = value; }
		}

		private void ListEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
		{
			// Defaults to invalid so an early return leaves the activity rejected. Whitespace-only
			// text, such as three spaces, counts as blank.
			args.IsValid = false;

			if (!this.Validate(this.txtDataset,
				!String.IsNullOrWhiteSpace(this.txtDataset.Text),
				BelveNex.Resources.Plugins.SystemPlugin.R.ErrordatasetEmpty))
			{
				return;
			}
			else
			args.IsValid = true;
		}

		void ListEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
		{
			// Relies on ActivityChanged having set a ListBinder, since the save is handed entirely
			// to it.
			this.Binder.Save(args.Parameters, this);
		}

		void ListEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
		{
			this.Binder = args.Binder as ListBinder;
		}

		private void ActivityPropertyPane_Loaded(object sender, RoutedEventArgs e)
		{
            
		}
	}
}
