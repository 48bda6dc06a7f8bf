using BelveNex.Plugins.SystemPlugin.Actions.Run;

namespace BelveNex.Plugins.SystemPlugin.Binders.Timer
{
	/// <summary>
	/// The part the Stop and Read steps share: the session, the variable that receives its elapsed
	/// time and the unit of that time.
	/// </summary>
	public abstract class ElapsedTimeBinder : ActivityBinder
	{
		#region Fields

		string mVariableName;
		TimeScaleType mTimeScale;
		string mSession;

		#endregion Fields

		#region Properties

		public string VariableName
		{
			get { return mVariableName; }
			set { SetProperty(ref mVariableName, value); }
		}

		/// <summary>The unit of the elapsed time; minutes is the default.</summary>
		public TimeScaleType TimeScale
		{
			get { return mTimeScale; }
			set { SetProperty(ref mTimeScale, value); }
		}

		public string Session
		{
			get { return mSession; }
			set { SetProperty(ref mSession, value); }
		}

		#endregion Properties

		#region Methods

		protected ElapsedTimeBinder(AmlParam parameters)
		{
			mVariableName = parameters.GetString("RESULTVARIABLE");
			mTimeScale = parameters.GetString("TIMESCALE").GetFromParameter<TimeScaleType>();
			mSession = parameters.GetString("SESSION");
		}

		public override void Save(AmlParam parameters, object pane)
		{
			parameters.Set("RESULTVARIABLE", mVariableName);
			parameters.Set("TIMESCALE", mTimeScale);
			parameters.Set("SESSION", mSession);
		}

		#endregion Methods
	}
}
