using System;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
    /// <summary>The host's part in the tests: a step's parameters, the binder its activity names, the save.</summary>
    static class Host
    {
        /// <summary>A step's parameters from name/value pairs.</summary>
        public static AmlParam Params(params string[] nameValues)
        {
            AmlParam parameters = new AmlParam();
            for (int i = 0; i < nameValues.Length; i += 2)
                parameters.Set(nameValues[i], nameValues[i + 1]);
            return parameters;
        }

        /// <summary>
        /// Creates the binder the activity's [Activity] names from the step's parameters, as the host does.
        /// The attribute names its area's action too (Activities.Timer.StopActivity: Actions.TimerAction).
        /// </summary>
        public static T Load<T>(Type activity, AmlParam parameters) where T : ActivityBinder
        {
            ActivityAttribute attribute = (ActivityAttribute)Attribute.GetCustomAttribute(activity, typeof(ActivityAttribute));
            string area = activity.Namespace.Substring(activity.Namespace.LastIndexOf('.') + 1);
            Assert.Equal("BelveNex.Plugins.SystemPlugin.Actions." + area + "Action", attribute.Action.FullName);
            return Assert.IsAssignableFrom<T>(Activator.CreateInstance(attribute.Binder, parameters));
        }

        /// <summary>Saves into a fresh AmlParam, twice, as the host does for an autowired pane that saves itself too.</summary>
        public static AmlParam Save(ActivityBinder binder)
        {
            AmlParam parameters = new AmlParam();
            binder.Save(parameters, null);
            binder.Save(parameters, null);
            return parameters;
        }
    }
}
