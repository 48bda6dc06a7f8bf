using System.Collections.Generic;
using System.Diagnostics;
using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Activities.LogEvent;
using BelveNex.Plugins.SystemPlugin.Binders.LogEvent;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
	public class LogEventTests
	{
		[Fact]
		public void ActivityNamesTheActionAndBinder()
		{
			ActivityAttribute attribute = (ActivityAttribute)System.Attribute.GetCustomAttribute(typeof(LogEventActivity), typeof(ActivityAttribute));
			Assert.Equal(typeof(LogEventAction), attribute.Action);
			Assert.Equal(typeof(LogEventBinder), attribute.Binder);
		}

		[Fact]
		public void EditorSavesMessageAndTheCheckedType()
		{
			LogEventBinder binder = new LogEventBinder(new AmlParam());
			binder.Message = "Backup done";
			binder.IsWarning = true;
			binder.IsInformation = false;

			AmlParam saved = new AmlParam();
			binder.Save(saved, null);
			binder.Save(saved, null);
			Assert.Equal("Backup done", saved.GetString("MESSAGE"));
			Assert.Equal("Warning", saved.GetString("ENTRYTYPE"));
		}

		[Theory]
		[InlineData("", EventLogEntryType.Information)]
		[InlineData("error", EventLogEntryType.Error)]
		[InlineData("Warning", EventLogEntryType.Warning)]
		[InlineData("SuccessAudit", EventLogEntryType.Information)]
		[InlineData("nonsense", EventLogEntryType.Information)]
		public void StoredTypeLoadsAsOneOfTheThreeRadios(string stored, EventLogEntryType expected)
		{
			AmlParam parameters = new AmlParam();
			parameters.Set("ENTRYTYPE", stored);
			LogEventBinder binder = new LogEventBinder(parameters);
			Assert.Equal(expected, binder.EntryType);
			Assert.Equal(expected == EventLogEntryType.Information, binder.IsInformation);
			Assert.Equal(expected == EventLogEntryType.Warning, binder.IsWarning);
			Assert.Equal(expected == EventLogEntryType.Error, binder.IsError);
		}

		[Fact]
		public void CheckingARadioNotifiesTheWholeGroup()
		{
			LogEventBinder binder = new LogEventBinder(new AmlParam());
			List<string> changed = new List<string>();
			binder.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

			binder.IsError = true;
			Assert.Equal(new[] { "EntryType", "IsInformation", "IsWarning", "IsError" }, changed);
			Assert.False(binder.IsInformation);

			changed.Clear();
			binder.IsError = false;
			Assert.Empty(changed);
			Assert.Equal(EventLogEntryType.Error, binder.EntryType);
		}
	}
}
