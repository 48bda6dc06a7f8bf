namespace BelveNex.Plugins.SystemPlugin.Binders.EnvironmentVariables
{
	/// <summary>
	/// Binds the Set step: the variable's scope and name, its new value and whether an existing
	/// value is overwritten.
	/// </summary>
	public class SetBinder : EnvironmentVariableBinder
	{
		#region Fields

		string mNewValue;
		bool mOverwrite;

		#endregion Fields

		#region Properties

		public string NewValue
		{
			get { return mNewValue; }
			set { SetProperty(ref mNewValue, value); }
		}

		public bool Overwrite
		{
			get { return mOverwrite; }
			set { SetProperty(ref mOverwrite, value); }
		}

		#endregion Properties

		#region Methods

		public SetBinder(AmlParam parameters) : base(parameters)
		{
			mNewValue = parameters.GetString("NEWVALUE");
			mOverwrite = parameters.GetBoolean("OVERWRITE");
		}

		public override void Save(AmlParam parameters, object pane)
		{
			base.Save(parameters, pane);
			parameters.Set("NEWVALUE", mNewValue);
			parameters.Set("OVERWRITE", mOverwrite);
		}

		#endregion Methods
	}
}
