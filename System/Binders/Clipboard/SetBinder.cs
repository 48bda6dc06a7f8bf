namespace BelveNex.Plugins.SystemPlugin.Binders.Clipboard
{
	/// <summary>
	/// Binds the clipboard's Set step: the text put on the clipboard.
	/// </summary>
	public class SetBinder : ActivityBinder
	{
		#region Fields

		string mText;

		#endregion Fields

		#region Properties

		public string Text
		{
			get { return mText; }
			set { SetProperty(ref mText, value); }
		}

		#endregion Properties

		#region Methods

		public SetBinder(AmlParam parameters)
		{
			mText = parameters.GetString("TEXT");
		}

		public override void Save(AmlParam parameters, object pane)
		{
			parameters.Set("TEXT", mText);
		}

		#endregion Methods
	}
}
