/*
 * Round-trips the clipboard steps' editor values. Each binder is created through Host.Load from
 * its activity's attribute, changed, and saved twice into fresh parameters by Host.Save. The
 * result is then read either from the raw parameters or through a new binder.
 */
using BelveNex.Plugins.SystemPlugin.Activities.Clipboard;
using BelveNex.Plugins.SystemPlugin.Binders.Clipboard;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
	public class ClipboardTests
	{
		[Fact]
		public void GetEditorSavesTheVariableThatReceivesTheText()
		{
			GetBinder binder = Host.Load<GetBinder>(typeof(GetActivity), Host.Params("RESULTVARIABLE", "old"));
			Assert.Equal("old", binder.ResultVariable);
			binder.ResultVariable = "clip";

			Assert.Equal("clip", Host.Save(binder).GetString("RESULTVARIABLE"));
		}

		[Fact]
		public void SetEditorSavesTheTextAndLoadsItBack()
		{
			SetBinder binder = Host.Load<SetBinder>(typeof(SetActivity), new AmlParam());
			binder.Text = "hello world";

			// The text is read back through a new SetBinder built from the saved parameters, not
			// from the raw parameter.
			Assert.Equal("hello world", new SetBinder(Host.Save(binder)).Text);
		}
	}
}
