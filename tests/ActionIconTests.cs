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
			ActionPresentation[] presentations =
			{
				new ClipboardPresentation(), new ComputerPresentation(), new EnvironmentVariablesPresentation(),
				new LogEventPresentation(), new PrinterPresentation(), new ProcessesPresentation(),
				new RegistryPresentation(), new RunPresentation(), new ServicesPresentation(),
				new TimerPresentation(), new WMIPresentation()
			};

			foreach(ActionPresentation presentation in presentations)
			{
				Assert.Equal(16, presentation.ActionIcon16.Width);
				Assert.Equal(32, presentation.ActionIcon32.Height);
				Assert.Equal(48, presentation.ActionIcon48.Width);
				Assert.Equal(64, presentation.ActionIcon64.Height);
			}
		}
	}
}
