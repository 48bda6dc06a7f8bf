namespace BelveNex.Plugins.SystemPlugin.Binders.Timer
{
	/// <summary>
	/// Binds the timer's Start step: the name of the session started.
	/// </summary>
	public class StartBinder : ActivityBinder
	{
		#region Fields

		string mSession;

		#endregion Fields

		#region Properties

		public string Session
		{
			get { return mSession; }
			set { SetProperty(ref mSession, value); }
		}

		#endregion Properties

		#region Methods

		public StartBinder(AmlParam parameters)
		{
			mSession = parameters.GetString("SESSION");
		}

		public override void Save(AmlParam parameters, object pane)
		{
			parameters.Set("SESSION", mSession);
		}

		#endregion Methods
	}
}
