using BelveNex.Plugins;
using BelveNex.Plugins.SystemPlugin.Actions.Run;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
    public class AmlParamTests
    {
        [Fact]
        public void MissingNamesReadAsEmptyFalseOrDefault()
        {
            AmlParam parameters = new AmlParam();
            Assert.Equal(string.Empty, parameters.GetString("FILE"));
            Assert.False(parameters.GetBoolean("SINGLEINSTANCE"));
            Assert.True(parameters.GetBoolean("WAITFORINPUT", true));
            Assert.Equal(WindowStateType.ShowWindow, parameters.GetEnum<WindowStateType>("WINDOWSTARTUP", false));
        }

        [Fact]
        public void SetWithoutWriteEmptyLeavesEmptyValuesOut()
        {
            AmlParam parameters = new AmlParam();
            parameters.Set("DEFAULTFOLDER", string.Empty, false);
            parameters.Set("WAITFOREND", false, false);
            parameters.Set("WAITFORINPUT", false, true);
            Assert.False(parameters.Has("DEFAULTFOLDER"));
            Assert.False(parameters.Has("WAITFOREND"));
            Assert.False(parameters.GetBoolean("WAITFORINPUT", true));
        }
    }
}
