using System;

namespace BelveNex.Plugins.SystemPlugin.Binders.EnvironmentVariables
{
	/// <summary>
	/// Binds the List step: the scope whose variables are listed and the dataset that receives them.
	/// </summary>
	public class ListBinder : ActivityBinder
	{
		#region Fields

		EnvironmentVariableTarget mScope;
		string mDataset;

		#endregion Fields

		#region Properties

		/// <summary>Process, user or machine; the process is the default.</summary>
		public EnvironmentVariableTarget Scope
		{
			get { return mScope; }
			set { SetProperty(ref mScope, value); }
		}

		public string Dataset
		{
			get { return mDataset; }
			set { SetProperty(ref mDataset, value); }
		}

		#endregion Properties

		#region Methods

		public ListBinder(AmlParam parameters)
		{
			mScope = parameters.GetEnum<EnvironmentVariableTarget>("SCOPE", true);
			mDataset = parameters.GetString("RESULTDATASET");
		}

		public override void Save(AmlParam parameters, object pane)
		{
			parameters.Set("SCOPE", mScope);
			parameters.Set("RESULTDATASET", mDataset);
		}

		#endregion Methods
	}
}
