/*
 * Maintains a most-recently-used file list of up to mruSize entries, stored through RegistryTools
 * under the application name as settings FilePath0, FilePath1 and so on, and shown as numbered
 * items in a menu's drop-down. The constructor inserts fixed, initially hidden menu slots, then
 * loads the saved paths and displays them. Each change (AddFile, RemoveFile, RemoveAll) updates
 * the in-memory list, refreshes the slots through ShowFiles and rewrites storage through
 * SaveFiles. Clicking a slot raises FileSelected with the full path, and index 0 holds the most
 * recent entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using LANTALOR.Net.Utilities;

namespace DALSALIA
{
    public class MruList
    {
        public delegate void FileSelectedEventHandler(String fileName);
        public event FileSelectedEventHandler FileSelected;

        /// <summary>
        /// Chooses which separators are inserted around the slots; both separator objects exist
        /// either way and are shown only while the list is non-empty.
        /// </summary>
        public enum Separators
        {
            None,
            Before,
            After,
            Both,
        }

        String                              _applicationName;
        Int32                               _mruSize;
        List<FileInfo>                      _fileInfoList;
        ToolStripMenuItem                   _toolStripMenu;
        ToolStripSeparator                  _preSeparator;
        ToolStripSeparator                  _postSeparator;
        ToolStripMenuItem[]                 _menuItems;
        RegistryTools                       _registryTools;


        public MruList(RegistryTools registryTools, String applicationName, ToolStripMenuItem menu, Int32 mruSize, Separators sep, Int32 insertIndex = -1)
        {
            _registryTools = registryTools;
            _applicationName = applicationName;
            _toolStripMenu   = menu;
            _mruSize         = mruSize;

            _fileInfoList = new List<FileInfo>();

            // A negative insertIndex means appending after the menu's existing items; each
            // insertion advances it so the separators and slots stay together and in order.
            if (insertIndex < 0)
                insertIndex = _toolStripMenu.DropDownItems.Count;

            _preSeparator = new ToolStripSeparator();
            _preSeparator.Visible = false;

            if (sep == Separators.Before || sep == Separators.Both)
            {
                _toolStripMenu.DropDownItems.Insert(insertIndex, _preSeparator);
                insertIndex++;
            }

            _menuItems = new ToolStripMenuItem[_mruSize + 1];

            // Creates mruSize slots up front; later updates only change their text, tag and
            // visibility and never add or remove menu items.
            for(int i = 0; i < _mruSize; ++i)
            {
                _menuItems[i] = new ToolStripMenuItem();
                _menuItems[i].Visible = false;
                _toolStripMenu.DropDownItems.Insert(insertIndex, _menuItems[i]);
                insertIndex++;
            }

            _postSeparator = new ToolStripSeparator();
            _postSeparator.Visible = false;

            if (sep == Separators.After || sep == Separators.Both)
            {
                _toolStripMenu.DropDownItems.Insert(insertIndex, _postSeparator);
            }

            LoadFiles();
            ShowFiles();

        }

        void LoadFiles()
        {
            for (int i = 0; i < _mruSize; ++i)
            {
                // The third argument is the default value, so an empty string marks a slot with
                // nothing saved.
                String filePath = (String)_registryTools.GetSetting(_applicationName, "FilePath" + i, "");
                // Empty values are skipped, so gaps in storage close up: saved slots 0 and 2 load
                // as list entries 0 and 1.
                if (filePath != "")
                {
                    _fileInfoList.Add(new FileInfo(filePath));
                }
            }
        }

        void SaveFiles()
        {
            // Deletes every slot key first so a shorter list does not leave stale higher-numbered
            // entries behind.
            for (int i = 0; i < _mruSize; ++i)
            {
                _registryTools.DeleteSetting(_applicationName, string.Format("FilePath{0}",i));
            }

            Int32 index = 0;

            foreach(FileInfo fi in _fileInfoList)
            {
                _registryTools.SaveSetting(_applicationName, string.Format("FilePath{0}",index), fi.FullName);
                index++;
            }
        }

        void RemoveFileInfo(String fileName)
        {
            // Walks backwards so RemoveAt does not skip the element that shifts into the removed
            // position; the match is an exact string comparison against FullName, so a path given
            // in another form, such as a relative one, will not match.
            for (int i = _fileInfoList.Count - 1; i >= 0; --i)
            {
                if (_fileInfoList[i].FullName == fileName)
                    _fileInfoList.RemoveAt(i);
            }
        }

        public void AddFile(String fileName)
        {
            RemoveFileInfo(fileName);

            // With mruSize 4 and list a,b,c,d, AddFile(c) gives c,a,b,d, while AddFile(e) gives
            // e,a,b,c,d and then drops d at index 4.
            _fileInfoList.Insert(0, new FileInfo(fileName));

            if (_fileInfoList.Count > _mruSize)
                _fileInfoList.RemoveAt(_mruSize);

            ShowFiles();

            SaveFiles();
        }


        public void RemoveAll()
        {
            _fileInfoList.Clear();
            ShowFiles();
            SaveFiles();
        }

        public void RemoveFile(String fileName)
        {
            RemoveFileInfo(fileName);
            ShowFiles();
            SaveFiles();
        }

        void ShowFiles()
        {
            _preSeparator.Visible = _fileInfoList.Count > 0;
            _postSeparator.Visible = _fileInfoList.Count > 0;

            for(int i = 0; i < _fileInfoList.Count; ++i)
            {
                // The &1, &2 prefix makes the digit the menu access key; only the file name is
                // shown, while Tag holds the FileInfo read on click.
                _menuItems[i].Text = String.Format("&{0} {1}", i + 1, _fileInfoList[i].Name);
                _menuItems[i].Visible = true;
                _menuItems[i].Tag = _fileInfoList[i];
                // Detaching before attaching keeps one Click handler per slot however often
                // ShowFiles runs.
                _menuItems[i].Click -= File_Click;
                _menuItems[i].Click += File_Click;
            }

            for (int i = _fileInfoList.Count; i < _mruSize; ++i)
            {
                _menuItems[i].Visible = false;
                // Hidden slots lose their handler so they cannot raise FileSelected.
                _menuItems[i].Click -= File_Click;
            }
        }

        void File_Click(Object sender, EventArgs e)
        {
            // With no subscriber the click is ignored.
            if (FileSelected == null)
                return;

            ToolStripMenuItem menu = sender as ToolStripMenuItem;
            FileInfo fi = menu.Tag as FileInfo;
            FileSelected(fi.FullName);
        }

        public String GetLast()
        {
            if (_fileInfoList.Count == 0)
                return "";
            else
                return _fileInfoList[0].FullName;
        }

        public String GetLastProjectDirectory()
        {
            if (_fileInfoList.Count == 0)
                return "";
            else
                return _fileInfoList[0].DirectoryName;
        }

        public String GetLastProjectRootDirectory()
        {
            if (_fileInfoList.Count == 0)
                return "";
            else
            {
                // Gives the parent of the most recent file's directory, so C:\work\proj\a.prj
                // yields C:\work.
                return Path.GetDirectoryName(_fileInfoList[0].DirectoryName);
            }
        }

    }
}
