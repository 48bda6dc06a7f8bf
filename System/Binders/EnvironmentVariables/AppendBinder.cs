namespace BelveNex.Plugins.SystemPlugin.Binders.EnvironmentVariables
{
	/// <summary>
	/// Binds the Append step: the variable's scope and name, the text appended to it and the
	/// variable that receives the result.
	/// </summary>
	public class AppendBinder : EnvironmentVariableBinder
	{
		#region Fields

		string mAppendText;
		string mResultVariable;

		#endregion Fields

		#region Properties

		public string AppendText
		{
			get { return mAppendText; }
			set { SetProperty(ref mAppendText, value); }
		}

		public string ResultVariable
		{
			get { return mResultVariable; }
			set { SetProperty(ref mResultVariable, value); }
		}

		#endregion Properties

		#region Methods

		public AppendBinder(AmlParam parameters) : base(parameters)
		{
			mAppendText = parameters.GetString("APPENDTEXT");
			mResultVariable = parameters.GetString("RESULTVARIABLE");
		}

		public override void Save(AmlParam parameters, object pane)
		{
			base.Save(parameters, pane);
			parameters.Set("APPENDTEXT", mAppendText);
			parameters.Set("RESULTVARIABLE", mResultVariable);
		}

		#endregion Methods
	}
}
