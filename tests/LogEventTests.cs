/*
 * Checks the log-event binder's entry type, which is exposed as three radio properties:
 * Information, Warning and Error. Saving writes the checked type by name, and loading maps stored
 * text onto one of the three. Checking a button raises notifications for EntryType and for all
 * three buttons.
 */
using System.Collections.Generic;
using System.Diagnostics;
using BelveNex.Plugins.SystemPlugin.Activities.LogEvent;
using BelveNex.Plugins.SystemPlugin.Binders.LogEvent;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
	public class LogEventTests
	{
		[Fact]
		public void EditorSavesMessageAndTheCheckedType()
		{
			LogEventBinder binder = Host.Load<LogEventBinder>(typeof(LogEventActivity), new AmlParam());
			binder.Message = "Backup done";
			binder.IsWarning = true;
			binder.IsInformation = false;

			AmlParam saved = Host.Save(binder);
			Assert.Equal("Backup done", saved.GetString("MESSAGE"));
			Assert.Equal("Warning", saved.GetString("ENTRYTYPE"));
		}

		/// <summary>
		/// Empty text gives Information, lower-case error still reads as Error, and SuccessAudit, a
		/// type outside the three, also gives Information.
		/// </summary>
		[Theory]
		[InlineData("", EventLogEntryType.Information)]
		[InlineData("error", EventLogEntryType.Error)]
		[InlineData("Warning", EventLogEntryType.Warning)]
		[InlineData("SuccessAudit", EventLogEntryType.Information)]
		public void StoredTypeLoadsAsOneOfTheThreeRadios(string stored, EventLogEntryType expected)
		{
			LogEventBinder binder = new LogEventBinder(Host.Params("ENTRYTYPE", stored));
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
			// The order matters: EntryType is notified first, then the three radios in their fixed
			// order.
			Assert.Equal(new[] { "EntryType", "IsInformation", "IsWarning", "IsError" }, changed);
			Assert.False(binder.IsInformation);

			changed.Clear();
			// Unchecking the button that is checked raises no notification and leaves EntryType at
			// Error.
			binder.IsError = false;
			Assert.Empty(changed);
			Assert.Equal(EventLogEntryType.Error, binder.EntryType);
		}
	}
}
