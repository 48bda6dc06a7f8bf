namespace BelveNex.Plugins.SystemPlugin.Binders.Timer
{
	/// <summary>
	/// Binds the timer's Stop step: the session stopped and where its elapsed time goes.
	/// </summary>
	public class StopBinder : ElapsedTimeBinder
	{
		#region Methods

		public StopBinder(AmlParam parameters) : base(parameters)
		{
		}

		#endregion Methods
	}
}
