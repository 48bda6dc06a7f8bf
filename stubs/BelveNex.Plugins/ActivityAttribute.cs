// Stand-in for the host's activity attribute: names the action an activity belongs to and the
// binder that loads and saves its parameters.
using System;

namespace BelveNex.Plugins
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public Type Action { get; set; }
        public Type Binder { get; set; }
    }
}
