using System.Diagnostics;

namespace BelveNex.Plugins.SystemPlugin.Binders.LogEvent
{
	/// <summary>
	/// Binds the log event step: the message and the entry's type, which the editor shows as the
	/// radio group Information, Warning and Error.
	/// </summary>
	public class LogEventBinder : ActivityBinder
	{
		#region Fields

		string mMessage;
		EventLogEntryType mEntryType;

		#endregion Fields

		#region Properties

		public string Message
		{
			get { return mMessage; }
			set { SetProperty(ref mMessage, value); }
		}

		/// <summary>Information, Warning or Error; Information is the default.</summary>
		public EventLogEntryType EntryType
		{
			get { return mEntryType; }
			set
			{
				if (mEntryType == value)
					return;
				mEntryType = value;
				OnPropertyChanged();
				OnPropertyChanged("IsInformation");
				OnPropertyChanged("IsWarning");
				OnPropertyChanged("IsError");
			}
		}

		// One property per radio button: checking one picks its type, unchecking picks nothing
		// because the group's newly checked button sets its own.
		public bool IsInformation
		{
			get { return mEntryType == EventLogEntryType.Information; }
			set { if (value) EntryType = EventLogEntryType.Information; }
		}

		public bool IsWarning
		{
			get { return mEntryType == EventLogEntryType.Warning; }
			set { if (value) EntryType = EventLogEntryType.Warning; }
		}

		public bool IsError
		{
			get { return mEntryType == EventLogEntryType.Error; }
			set { if (value) EntryType = EventLogEntryType.Error; }
		}

		#endregion Properties

		#region Methods

		public LogEventBinder(AmlParam parameters)
		{
			mMessage = parameters.GetString("MESSAGE");
			mEntryType = parameters.GetEnum<EventLogEntryType>("ENTRYTYPE", true);
			// A missing type (or one the editor does not offer) reads as Information.
			if (mEntryType != EventLogEntryType.Warning && mEntryType != EventLogEntryType.Error)
				mEntryType = EventLogEntryType.Information;
		}

		public override void Save(AmlParam parameters, object pane)
		{
			parameters.Set("MESSAGE", mMessage);
			parameters.Set("ENTRYTYPE", mEntryType);
		}

		#endregion Methods
	}
}
