namespace BelveNex.Plugins.SystemPlugin.Binders.EnvironmentVariables
{
	/// <summary>
	/// Binds the Get step: the variable's scope and name and the variable that receives its value.
	/// </summary>
	public class GetBinder : EnvironmentVariableBinder
	{
		#region Fields

		string mResultVariable;

		#endregion Fields

		#region Properties

		public string ResultVariable
		{
			get { return mResultVariable; }
			set { SetProperty(ref mResultVariable, value); }
		}

		#endregion Properties

		#region Methods

		public GetBinder(AmlParam parameters) : base(parameters)
		{
			mResultVariable = parameters.GetString("RESULTVARIABLE");
		}

		public override void Save(AmlParam parameters, object pane)
		{
			base.Save(parameters, pane);
			parameters.Set("RESULTVARIABLE", mResultVariable);
		}

		#endregion Methods
	}
}
