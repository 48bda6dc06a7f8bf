namespace BelveNex.Plugins.SystemPlugin.Binders.Timer
{
	/// <summary>
	/// Binds the timer's Read step: the running session read and where its elapsed time goes.
	/// </summary>
	public class ReadBinder : ElapsedTimeBinder
	{
		#region Methods

		public ReadBinder(AmlParam parameters) : base(parameters)
		{
		}

		#endregion Methods
	}
}
