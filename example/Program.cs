// The start: the shortest program that does the host's part (shared/DESIGN.md). It loads the plug-in's
// UI assembly, shows the editor of one step, and on OK validates it, saves it and prints the parameters.
//   Example <activity type> [NAME=VALUE ...]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using BelveNex.Plugins;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;

namespace BelveNex.Plugins.SystemPlugin.Example
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: Example <activity type> [NAME=VALUE ...]");
                return 2;
            }
            Type[] types = Assembly.Load("BelveNex.Plugins.SystemPlugin.UI").GetTypes();
            Type activity = Assembly.Load("BelveNex.Plugins.System").GetType(args[0], true);
            ActivityAttribute info = activity.GetCustomAttribute<ActivityAttribute>();

            AmlParam parameters = new AmlParam();
            foreach (string pair in args.Skip(1))
            {
                int index = pair.IndexOf('=');
                parameters.Set(pair.Substring(0, index), pair.Substring(index + 1));
            }

            // 1. The panes that present the activity (the split view when there is one), and the action.
            Type actionType = types.First(t => t.GetCustomAttribute<ActionPresentationAttribute>() != null
                && t.GetCustomAttribute<ActionPresentationAttribute>().Presents == info.Action);
            ActionPresentation action = (ActionPresentation)Activator.CreateInstance(actionType);
            var presentations = types.Select(t => new { Type = t, Attribute = t.GetCustomAttribute<ActivityPresentationAttribute>() })
                .Where(p => p.Attribute != null && p.Attribute.Presents == activity).ToList();
            var split = presentations.Where(p => p.Attribute.EditorView != default(ActivityEditorView)).OrderBy(p => p.Attribute.EditorView).ToList();
            var chosen = split.Count > 0 ? split : presentations.Take(1).ToList();

            // 2. The binder, from the step's parameters.
            ActivityBinder binder = info.Binder == null ? null : (ActivityBinder)Activator.CreateInstance(info.Binder, parameters);

            Application application = new Application();
            StackPanel content = new StackPanel();
            Window window = new Window { Title = activity.Name, Content = new ScrollViewer { Content = content }, Width = 640, Height = 720 };
            List<ActivityPropertyPane> panes = new List<ActivityPropertyPane>();
            foreach (var presentation in chosen)
            {
                ActivityPropertyPane pane = (ActivityPropertyPane)Activator.CreateInstance(presentation.Type);
                pane.Action = action;
                content.Children.Add(pane);
                panes.Add(pane);
            }

            // 3. Initialized, then the binder and the parameters handed in.
            for (int i = 0; i < panes.Count; i++)
            {
                panes[i].RaiseEditorInitialized();
                if (chosen[i].Attribute.AutowireBinder)
                    panes[i].DataContext = binder;
                panes[i].RaiseActivityChanged(binder, parameters);
            }

            // 4. OK: validate, save into fresh parameters, print them.
            Button ok = new Button { Content = "OK", IsDefault = true };
            Button cancel = new Button { Content = "Cancel", IsCancel = true };
            ok.Click += delegate
            {
                ok.Focus(); // a text box hands its value to its binding as it loses the focus
                if (!panes.All(p => p.RaiseActivityValidating()))
                    return;
                AmlParam saved = new AmlParam();
                for (int i = 0; i < panes.Count; i++)
                {
                    panes[i].RaiseActivityChanging(saved);
                    if (chosen[i].Attribute.AutowireBinder)
                        binder.Save(saved, panes[i]);
                }
                foreach (KeyValuePair<string, string> value in saved)
                    Console.WriteLine(value.Key + "=" + value.Value);
                window.Close();
            };
            content.Children.Add(new StackPanel { Orientation = Orientation.Horizontal, Children = { ok, cancel } });
            return application.Run(window);
        }
    }
}
