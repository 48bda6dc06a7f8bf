using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Win32;
using System.IO;
using BelveNex.Resources.Plugins.SystemPlugin;

namespace BelveNex.Plugins.SystemPlugin.UI.Run.StartMenu
{
    /// <summary>
    /// Represents a start menu folder whose items are loaded from one or more directories.
    /// </summary>
    public class StartMenuFolder : IStartMenuItem
    {
        #region Constants and Fields

        protected ObservableCollection<IStartMenuItem> mMenuItems;
        private bool mLoaded;
        private string mLabel;
        private List<DirectoryInfo> mDirectories;

        private const string LMProgFilesLocation = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders";
        private const string CUProgFilesLocation = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders";

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="StartMenuFolder"/> class.
        /// </summary>
        public StartMenuFolder()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StartMenuFolder"/> class.
        /// </summary>
        /// <param name="label">The label.</param>
        public StartMenuFolder(string label)
        {
            mDirectories = new List<DirectoryInfo>();
            mMenuItems = new ObservableCollection<IStartMenuItem>();
            Label = label;
            Loaded = false;
        }

        #endregion

        #region Properties

        public bool Loaded
        {
            get
            {
                return mLoaded;
            }
            set
            {
                mLoaded = value;
            }
        }

        #endregion

        #region IStartMenuItem Members

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        public string Label
        {
            get
            {
                return mLabel;
            }
            set
            {
                mLabel = value;
            }
        }

        public List<DirectoryInfo> Directories
        {
            get
            {
                return mDirectories;
            }
            private set
            {
                mDirectories = value;
            }
        }

        #endregion

        #region SubMenu Loading

        /// <summary>
        /// Loads this instance.
        /// </summary>
        public void Expand()
        {
            if (!Loaded)
            {
                ParseDirectory();
            }
        }

        private static Comparison<IStartMenuItem> Comparer = delegate(IStartMenuItem a, IStartMenuItem b)
        {
            if (a.ItemType != b.ItemType)
            {
                return b.ItemType.CompareTo(a.ItemType);
            }

            return a.Label.CompareTo(b.Label);
        };

        /// <summary>
        /// Loads the items.
        /// </summary>
        /// <param name="items">The items.</param>
        protected virtual void LoadItems(List<IStartMenuItem> items)
        {
            SortEntries(items);

            // Clear collection and add the content
            mMenuItems.Clear();
            foreach (IStartMenuItem startMenuItem in items) mMenuItems.Add(startMenuItem);

            Loaded = true;
        }

        /// <summary>
        /// Parses the directory.
        /// </summary>
        private void ParseDirectory()
        {
            List<IStartMenuItem> data;

            lock (this)
            {
                if (Loaded)
                    return;

                data = new List<IStartMenuItem>();

                foreach (DirectoryInfo dir in mDirectories)
                {
                    if (dir.Exists == false)
                        continue;

                    #region Sub Dirs

                    try
                    {
                        foreach (DirectoryInfo subDir in dir.GetDirectories())
                        {
                            ProgramFolder programFolder = new ProgramFolder { Label = subDir.Name };

                            int index = data.IndexOf(programFolder);
                            if (index >= 0)
                                programFolder = (ProgramFolder)data[index];
                            else
                            {
                                data.Add(programFolder);
                                programFolder.mMenuItems.Add(new Placeholder(programFolder));
                            }

                            programFolder.Directories.Add(subDir);
                        }
                    }
                    catch { }

                    #endregion

                    #region Files

                    try
                    {
                        foreach (FileInfo fi in dir.GetFiles())
                        {
                            if ((fi.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden) continue;

                            StartMenuShortcut smi = StartMenuShortcut.Create(fi.FullName);
                            if (smi != null && !data.Contains(smi))
                                data.Add(smi);
                        }
                    }
                    catch { }

                    #endregion
                }

                LoadItems(data);
            }
        }

        /// <summary>
        /// Sorts the entries.
        /// </summary>
        /// <param name="items">The items.</param>
        protected static void SortEntries(List<IStartMenuItem> items)
        {
            items.Sort(Comparer);
        }

        #endregion

        #region StartMenuFolder Specific

        /// <summary>
        /// Gets the menu items.
        /// </summary>
        public ObservableCollection<IStartMenuItem> MenuItems
        {
            get { return mMenuItems; }
        }

        #endregion

        //------------------------------------------------------------------
        //
        //  Public Methods
        //
        //------------------------------------------------------------------
        #region Public Methods

        /// <summary>
        /// Gets the type of the item.
        /// </summary>
        /// <value>The type of the item.</value>
        public ItemType ItemType
        {
            get
            {
                return ItemType.Folder;
            }
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            ProgramFolder folder = obj as ProgramFolder;
            if (folder == null)
                return false;

            return Label.Equals(folder.Label) && ItemType.Equals(folder.ItemType);
        }

        #endregion

        public static StartMenuFolder CreateRoot()
        {
            StartMenuFolder folder = new StartMenuFolder(R.StartMenuPrograms);

            //load local machine start menu
            RegistryKey reg = Registry.LocalMachine.OpenSubKey(LMProgFilesLocation);
            try
            {
                string path = (string)reg.GetValue("Common Programs");
                if (path != null)
                {
                    DirectoryInfo dir = new DirectoryInfo(path);
                    folder.Directories.Add(dir);
                }
            }
            finally
            {
                if (reg != null)
                    reg.Dispose();
            }

            //load current user start menu
            reg = Registry.CurrentUser.OpenSubKey(CUProgFilesLocation);
            try
            {
                string path = (string)reg.GetValue("Programs");
                if (path != null)
                {
                    DirectoryInfo dir = new DirectoryInfo(path);
                    folder.Directories.Add(dir);
                }
            }
            finally
            {
                if (reg != null)
                    reg.Dispose();
            }

            folder.mMenuItems.Add(new Placeholder(folder));
            return folder;
        }
    }
}
