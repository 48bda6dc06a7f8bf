namespace BelveNex.Plugins.SystemPlugin.Binders.EnvironmentVariables
{
	/// <summary>
	/// Binds the Delete step: the scope and name of the variable deleted.
	/// </summary>
	public class DeleteBinder : EnvironmentVariableBinder
	{
		#region Methods

		public DeleteBinder(AmlParam parameters) : base(parameters)
		{
		}

		#endregion Methods
	}
}
