using System;
using System.Collections.Generic;

namespace BelveNex.Plugins.SystemPlugin.Binders.EnvironmentVariables
{
	/// <summary>
	/// The part the binders of the steps on one environment variable share: its scope and name, and
	/// the names that exist in the scope for the name's drop-down.
	/// </summary>
	public abstract class EnvironmentVariableBinder : ActivityBinder
	{
		#region Fields

		EnvironmentVariableTarget mScope;
		string mVariableName;

		#endregion Fields

		#region Properties

		/// <summary>Process, user or machine; the process is the default.</summary>
		public EnvironmentVariableTarget Scope
		{
			get { return mScope; }
			set { SetProperty(ref mScope, value); }
		}

		public string VariableName
		{
			get { return mVariableName; }
			set { SetProperty(ref mVariableName, value); }
		}

		/// <summary>The names of the variables that exist now in the scope, read afresh on each call, sorted.</summary>
		public IEnumerable<string> Variables
		{
			get
			{
				List<string> names = new List<string>();
				foreach (string name in Environment.GetEnvironmentVariables(mScope).Keys)
					names.Add(name);
				names.Sort(StringComparer.OrdinalIgnoreCase);
				return names;
			}
		}

		#endregion Properties

		#region Methods

		protected EnvironmentVariableBinder(AmlParam parameters)
		{
			mScope = parameters.GetEnum<EnvironmentVariableTarget>("SCOPE", true);
			mVariableName = parameters.GetString("VARIABLENAME");
		}

		public override void Save(AmlParam parameters, object pane)
		{
			parameters.Set("SCOPE", mScope);
			parameters.Set("VARIABLENAME", mVariableName);
		}

		#endregion Methods
	}
}
