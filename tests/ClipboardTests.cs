using System;
using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Activities.Clipboard;
using BelveNex.Plugins.SystemPlugin.Binders.Clipboard;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
	public class ClipboardTests
	{
		[Theory]
		[InlineData(typeof(ClearActivity), null)]
		[InlineData(typeof(CopyActivity), null)]
		[InlineData(typeof(CutActivity), null)]
		[InlineData(typeof(PasteActivity), null)]
		[InlineData(typeof(GetActivity), typeof(GetBinder))]
		[InlineData(typeof(SetActivity), typeof(SetBinder))]
		public void ActivitiesNameTheClipboardActionAndTheirBinder(Type activity, Type binder)
		{
			ActivityAttribute attribute = (ActivityAttribute)Attribute.GetCustomAttribute(activity, typeof(ActivityAttribute));
			Assert.Equal(typeof(ClipboardAction), attribute.Action);
			Assert.Equal(binder, attribute.Binder);
		}

		[Fact]
		public void GetEditorSavesTheVariableThatReceivesTheText()
		{
			AmlParam parameters = new AmlParam();
			parameters.Set("RESULTVARIABLE", "old");
			GetBinder binder = new GetBinder(parameters);
			Assert.Equal("old", binder.ResultVariable);
			binder.ResultVariable = "clip";

			AmlParam saved = new AmlParam();
			binder.Save(saved, null);
			Assert.Equal("clip", saved.GetString("RESULTVARIABLE"));
		}

		[Fact]
		public void SetEditorSavesTheTextAndLoadsItBack()
		{
			SetBinder binder = new SetBinder(new AmlParam());
			binder.Text = "hello world";
			AmlParam saved = new AmlParam();
			binder.Save(saved, null);
			binder.Save(saved, null);

			Assert.Equal("hello world", new SetBinder(saved).Text);
		}
	}
}
