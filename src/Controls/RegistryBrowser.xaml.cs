using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BelveNex.Plugins.SystemPlugin.UI.Dialog;
using BelveNex.Plugins.UI.WPF;
using Microsoft.Win32;

namespace BelveNex.Plugins.SystemPlugin.UI.Controls
{
    /// <summary>
    /// Interaction logic for RegistryBrowser.xaml: picks a registry key (and one of its values)
    /// for the registry editors, and adds string or DWORD values under the selected key.
    /// </summary>
    public partial class RegistryBrowser : Window
    {
        #region "Events"
        /// <summary>Raised on OK with the full key path and the selected value name ("" if none).</summary>
        public delegate void RegistryBrowserHandler(string registryPath, string registryValue);

        public event RegistryBrowserHandler registryBrowserHandler;

        /// <summary>Raised on OK and Cancel; the handler closes the browser.</summary>
        public delegate void RegistryBrowserCancel(object sender);

        public event RegistryBrowserCancel registryBrowserCancel;
        #endregion

        /// <summary>A row of the values list.</summary>
        sealed class RegistryValue
        {
            public string Name { get; set; }
            public string Display { get; set; }
            public RegistryValueKind Kind { get; set; }
            public string Data { get; set; }
        }

        #region "Fields"
        /// <summary>Placeholder child of a key whose subkeys are loaded when it is expanded.</summary>
        static readonly object sNotLoaded = new object();

        static readonly RegistryKey[] sHives =
        {
            Registry.ClassesRoot, Registry.CurrentUser, Registry.LocalMachine, Registry.Users, Registry.CurrentConfig
        };

        readonly ActivityPropertyPane mPane;
        #endregion

        #region "Constructors"
        /// <summary>
        /// Creates the browser for the pane that opens it; the hives are shown at once, their
        /// keys as each one is expanded.
        /// </summary>
        public RegistryBrowser(ActivityPropertyPane pane)
        {
            InitializeComponent();
            mPane = pane;

            foreach (RegistryKey hive in sHives)
                this.treeKeys.Items.Add(CreateKeyItem(hive.Name, hive.Name, true));
        }
        #endregion

        #region "Properties"
        /// <summary>Full path of the selected key, or null when none is selected.</summary>
        string SelectedPath
        {
            get
            {
                TreeViewItem item = this.treeKeys.SelectedItem as TreeViewItem;
                return item == null ? null : (string)item.Tag;
            }
        }
        #endregion

        #region "Methods"
        static TreeViewItem CreateKeyItem(string name, string path, bool hasSubKeys)
        {
            TreeViewItem item = new TreeViewItem { Header = name, Tag = path };
            if (hasSubKeys)
                item.Items.Add(sNotLoaded);
            return item;
        }

        /// <summary>Opens a key by its full path, e.g. HKEY_LOCAL_MACHINE\SOFTWARE; null if it does not exist.</summary>
        static RegistryKey OpenKey(string path, bool writable)
        {
            int separator = path.IndexOf('\\');
            string hiveName = separator < 0 ? path : path.Substring(0, separator);
            string subKey = separator < 0 ? string.Empty : path.Substring(separator + 1);
            RegistryKey hive = sHives.First(h => string.Equals(h.Name, hiveName, StringComparison.OrdinalIgnoreCase));
            // An empty subkey opens a new handle to the hive itself, which may be disposed.
            return hive.OpenSubKey(subKey, writable);
        }

        /// <summary>Fills the item with the subkeys of its key.</summary>
        void LoadSubKeys(TreeViewItem item)
        {
            item.Items.Clear();
            string path = (string)item.Tag;
            using (RegistryKey key = OpenKey(path, false))
            {
                if (key == null)
                    return;
                foreach (string name in key.GetSubKeyNames())
                    item.Items.Add(CreateKeyItem(name, path + "\\" + name, HasSubKeys(key, name)));
            }
        }

        static bool HasSubKeys(RegistryKey parent, string name)
        {
            try
            {
                using (RegistryKey key = parent.OpenSubKey(name))
                    return key != null && key.SubKeyCount > 0;
            }
            catch (Exception)
            {
                // A key we may not read is shown without children.
                return false;
            }
        }

        /// <summary>Lists the values of the key; the default value is listed when it is set.</summary>
        void LoadValues(string path)
        {
            List<RegistryValue> values = new List<RegistryValue>();
            try
            {
                using (RegistryKey key = OpenKey(path, false))
                {
                    if (key != null)
                        foreach (string name in key.GetValueNames())
                            values.Add(new RegistryValue
                            {
                                Name = name,
                                Display = name.Length == 0 ? "(Default)" : name,
                                Kind = key.GetValueKind(name),
                                Data = FormatData(key.GetValue(name, null, RegistryValueOptions.DoNotExpandEnvironmentNames))
                            });
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
            this.listValues.ItemsSource = values;
        }

        static string FormatData(object data)
        {
            byte[] bytes = data as byte[];
            if (bytes != null)
                return BitConverter.ToString(bytes).Replace('-', ' ');
            string[] lines = data as string[];
            if (lines != null)
                return string.Join(" ", lines);
            return Convert.ToString(data, CultureInfo.InvariantCulture);
        }

        /// <summary>Writes a value under the selected key and shows the key's values again.</summary>
        void WriteValue(string name, Func<object> data, RegistryValueKind kind)
        {
            string path = this.SelectedPath;
            try
            {
                using (RegistryKey key = OpenKey(path, true))
                    key.SetValue(name, data(), kind);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
            LoadValues(path);
        }
        #endregion

        #region "Event Handlers"
        private void treeKeys_Expanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = e.OriginalSource as TreeViewItem;
            if (item == null || item.Items.Count != 1 || item.Items[0] != sNotLoaded)
                return;
            try
            {
                LoadSubKeys(item);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }

        private void treeKeys_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            string path = this.SelectedPath;
            this.btnOk.IsEnabled = this.btnNewString.IsEnabled = this.btnNewDword.IsEnabled = path != null;
            if (path != null)
                LoadValues(path);
        }

        /// <summary>Adds a string value; a cancelled dialog leaves its name empty and nothing is written.</summary>
        private void NewString_click(object sender, RoutedEventArgs e)
        {
            StringValue dialog = new StringValue(mPane) { Owner = this };
            dialog.ShowDialog();
            if (!string.IsNullOrEmpty(dialog.Valuename))
                WriteValue(dialog.Valuename, () => dialog.ValueData, RegistryValueKind.String);
        }

        /// <summary>Adds a DWORD value from its decimal data; a cancelled dialog leaves its name empty.</summary>
        private void NewDword_click(object sender, RoutedEventArgs e)
        {
            DwordValue dialog = new DwordValue(mPane) { Owner = this };
            dialog.ShowDialog();
            if (!string.IsNullOrEmpty(dialog.ValuenameDword))
                WriteValue(dialog.ValuenameDword,
                    () => unchecked((int)uint.Parse(dialog.ValueDataDword, CultureInfo.CurrentCulture)), RegistryValueKind.DWord);
        }

        private void Ok_click(object sender, RoutedEventArgs e)
        {
            RegistryValue selected = this.listValues.SelectedItem as RegistryValue;
            string value = selected == null ? string.Empty : selected.Name;

            if (registryBrowserHandler != null)
                registryBrowserHandler(this.SelectedPath, value);
            if (registryBrowserCancel != null)
                registryBrowserCancel(this);
        }

        private void Cancel_click(object sender, RoutedEventArgs e)
        {
            if (registryBrowserCancel != null)
                registryBrowserCancel(this);
        }
        #endregion
    }
}
