/*
 * Checks that every action presentation listed below exposes its action icon in four square sizes:
 * 16, 32, 48 and 64 pixels. The test builds one instance of each presentation and compares each
 * icon's Size.
 */
using System.Drawing;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.SystemPlugin.UI.Actions;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
	public class ActionIconTests
	{
		[Fact]
		public void EveryActionHasItsIconInFourSizes()
		{
			// Only the presentations in this array are checked, so one left out here has its icons
			// unchecked.
			ActionPresentation[] presentations =
			{
				new ClipboardPresentation(), new ComputerPresentation(), new EnvironmentVariablesPresentation(),
				new LogEventPresentation(), new PrinterPresentation(), new ProcessesPresentation(),
				new RegistryPresentation(), new RunPresentation(), new ServicesPresentation(),
				new TimerPresentation(), new WMIPresentation()
			};

			foreach(ActionPresentation presentation in presentations)
			{
				Assert.Equal(new Size(16, 16), presentation.ActionIcon16.Size);
				Assert.Equal(new Size(32, 32), presentation.ActionIcon32.Size);
				Assert.Equal(new Size(48, 48), presentation.ActionIcon48.Size);
				Assert.Equal(new Size(64, 64), presentation.ActionIcon64.Size);
			}
		}
	}
}
