namespace BelveNex.Plugins.SystemPlugin.Binders.Clipboard
{
	/// <summary>
	/// Binds the clipboard's Get step: the variable that receives the clipboard's text.
	/// </summary>
	public class GetBinder : ActivityBinder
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

		public GetBinder(AmlParam parameters)
		{
			mResultVariable = parameters.GetString("RESULTVARIABLE");
		}

		public override void Save(AmlParam parameters, object pane)
		{
			parameters.Set("RESULTVARIABLE", mResultVariable);
		}

		#endregion Methods
	}
}
