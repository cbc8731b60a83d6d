/*
 * Keeps two theme lists, reserved and shared, loaded lazily from XML files named after the manager
 * in the Cust folder under the database path. Reading either list property the first time calls
 * Load, which reads both files through ReadFile. Save writes only the Shared-type themes back to
 * the shared file, and only while IsLocked reports a lock. The writing goes through a FileLocker
 * whose lock file sits beside the shared file. Subclasses call Lock and Unlock around their
 * changes, and Dispose deletes the lock file through the locker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Rallato.Common.Interfaces.Settings;
using Rallato.Shared.Nondb;
using Rallato.XMLEngine;

namespace Rallato.SettingsEngine.Themes
{
   
    [System.Obsolete("Use Theme Engine instead")]
    public abstract class Manager : IDisposable
    {
        /// <summary>
        /// Stored from the constructor; nothing in this class reads it.
        /// </summary>
        protected EManagerType _eManagerType;

        #region Protected Theme Media Lists
        /// <summary>
        /// Null means "not loaded yet", and that is what triggers Load.
        /// </summary>
        List<ITheme> _reservedThemes = null;
        List<ITheme> _sharedThemes = null;
        #endregion

        /// <summary>
        /// Created on demand by Lock or IsLocked for the shared file's name.
        /// </summary>
        internal FileLocker _fileLocker = null;

        /// <summary>
        /// Acts only on the reserved list. It removes every entry whose name matches with
        /// string.Compare, then appends the theme. It walks backward so RemoveAt does not skip the
        /// element that shifts down. The shared list is left untouched.
        /// </summary>
        public void ReplaceTheme(bool isReserved, ITheme theme)
        {
            //this is used incase the user tries to edit the users profile which is a temporary theme. 
            if (isReserved)
            {
                //remove any duplicates, just to be safe
                for (int i = ReservedThemes.Count - 1; i >= 0; i--)
                {
                    if (string.Compare(ReservedThemes[i].ThemeName, theme.ThemeName) == 0)
                        ReservedThemes.RemoveAt(i);
                }
                ReservedThemes.Add(theme);
            }
        }

        // methods for manager pages to use
        public void AddTheme(bool isReserved, ITheme theme)
        {
            if (isReserved)
            {
                if (!ReservedThemes.Contains(theme))
                    ReservedThemes.Add(theme);
            }
            else
            {
                if (!SharedThemes.Contains(theme))
                    SharedThemes.Add(theme);
            }
        }
        protected string _name = string.Empty;

        /// <summary>
        /// The name becomes part of both file names, and themeType tells the XML generator which
        /// class to build and serialize.
        /// </summary>
        public Manager(string name, Type themeType, EManagerType eManagerType)
        {
            _name = name;
            ThemeType = themeType;
            _eManagerType = eManagerType;
        }

        public void Dispose()
        {
            if (_fileLocker != null)
                _fileLocker.Dispose();
        }
        public List<ITheme> ReservedThemes
        {

            // The first read loads both lists from disk, and every later read returns the cached
            // list.
            get
            {
                //This was called by the options page in sales, but didn't care if it was empty or not
                //threw off the save logic
                if (_reservedThemes == null)
                    Load(false);
                return _reservedThemes;

            }
        }

        public List<ITheme> SharedThemes
        {
            get
            {
                // Load tests only the reserved list, but it always assigns both lists together, so
                // neither is null afterward.
                if (_sharedThemes == null)
                    Load(false);
                return _sharedThemes;
            }
        }

        public Type ThemeType
        {
            get;
        }


        /// <summary>
        /// Returns false when the lists were never loaded or when no lock is detected. The reserved
        /// file is never written here.
        /// </summary>
        protected bool Save()
        {
            bool ret = false;


            //Write the shared settings file
            List<ITheme> lst = new List<ITheme>();
            if (_sharedThemes == null)
            {
                Console.WriteLine("The Theme Lists are not yet created");
                return false;
            }
            foreach (ITheme c in _sharedThemes)
            {
                if (c.ThemeType == EThemeType.Shared)
                {
                    lst.Add(c);
                }
            }

            if (lst.Count >= 0)
            {
                //We do not want to save the file unless we have the lock
                if (IsLocked)
                {
                    //write the new file just to be safe
                    ret = WriteFile(lst, _fileLocker);
                }

            }
            else
                ret = true;

            return ret;
        }

        /// <summary>
        /// Reloads when forced while no lock is detected anywhere, or when nothing is loaded yet. A
        /// missing file leaves its list empty, not null, and a reload throws away unsaved changes
        /// in both lists.
        /// </summary>
        protected void Load(bool forceReload)
        {
            if ((IsLocked == false && forceReload == true) || _reservedThemes == null)
            {
                string fileName = GenerateFileName(EThemeType.Reserved);
                string sharedFilename = GenerateFileName(EThemeType.Shared);

                _reservedThemes = new List<ITheme>();

                _sharedThemes = new List<ITheme>();



                if (System.IO.File.Exists(fileName))
                {
                    _reservedThemes = ReadFile(fileName);
                }


                if (System.IO.File.Exists(sharedFilename))
                {
                    _sharedThemes = ReadFile(sharedFilename);
                }


            }
        }


        /// <summary>
        /// Calls Lock only while the locker's count is zero, so repeated calls do not nest and a
        /// single Unlock releases the lock.
        /// </summary>
        protected void Lock()
        {
            if (_fileLocker == null)
            {
                string fileName = GenerateFileName(EThemeType.Shared);
                _fileLocker = new FileLocker(fileName);
            }
            if (_fileLocker.IsLocked == false)
            {
                _fileLocker.Lock();
            }

        }

        protected void Unlock()
        {
            if (_fileLocker != null)
            {
                _fileLocker.Unlock();
            }
        }

        /// <summary>
        /// True when this locker holds the lock, or when the lock file cannot be opened exclusively
        /// because someone else holds it.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                if (_fileLocker == null)
                {
                    string fileName = GenerateFileName(EThemeType.Shared);
                    _fileLocker = new FileLocker(fileName);
                }

                return _fileLocker.IsLockedAnywhere;
            }
        }

        /// <summary>
        /// The database path is joined directly, so it must end with a separator. Example: a path
        /// "C:\Data\" and the name "Toolbar" give "C:\Data\Cust\Shared.Toolbar.theme". Any type
        /// other than Reserved or Shared gives an empty string.
        /// </summary>
        private string GenerateFileName(EThemeType eThemeType)
        {
            string dbPath = RegFuncs.GetDatabasePath();

            string fileName = string.Empty;
            string extension = ".theme";

            //reserved
            if (eThemeType == EThemeType.Reserved)
            {
                fileName = dbPath + "Cust\\Reserved." + _name + extension;
            }
            else if (eThemeType == EThemeType.Shared)
            {
                fileName = dbPath + "Cust\\Shared." + _name + extension;
            }
            else
            {
                Console.WriteLine("Could not create a valid filename");
            }

            return fileName;
        }

        /// <summary>
        /// Reads the whole file as ASCII and deserializes it into ThemeType objects. Any exception
        /// is logged, and whatever was collected is returned; a short read or an empty file yields
        /// an empty list.
        /// </summary>
        private List<ITheme> ReadFile(string filename)
        {
            /* We do not want to check the ownership here, this will make it really if the filelock times
            out and the theme manager goes in to write the files out we will screwup the local list */
            List<ITheme> ret = new List<ITheme>();
            FileStream stm = null;
            try
            {
                XLMGenerator gen = new XLMGenerator();

                if (File.Exists(filename))
                {
                    stm = File.Open(filename, FileMode.Open, FileAccess.Read);

                    byte[] buffer = new byte[stm.Length];
                    if (stm.Read(buffer, 0, (int)stm.Length) == stm.Length)
                    {
                        string tmpXml = System.Text.Encoding.ASCII.GetString(buffer);
                        if (tmpXml.Length > 0)
                        {
                            foreach (ITheme it in gen.ToClassList(ThemeType, tmpXml))
                            {
                                ret.Add(it);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("Error reading theme File. FileName = {0} Error = {1}", filename, ex.Message));
            }

            if (stm != null)
            {
                stm.Close();
                stm.Dispose();
            }

            return ret;
        }

        /// <summary>
        /// Temporary themes are filtered out again before serialising. Returns false when
        /// serialising or the locker's write fails.
        /// </summary>
        private bool WriteFile(List<ITheme> values, FileLocker fileLocker)
        {
            bool ret = true;
            List<ITheme> localThemes = new List<ITheme>();

            try
            {
                foreach (ITheme it in values)
                {
                    if (it.ThemeType != EThemeType.Temporary)
                        localThemes.Add(it);
                }
                //serialize what we have
                XLMGenerator gen = new XLMGenerator();
                string tmpXml = gen.ListToXML(ThemeType, localThemes);
                // FileLocker.WriteAllText releases the lock file while it writes the theme file,
                // then reacquires it and restores the previous nesting depth.
                ret = fileLocker.WriteAllText(tmpXml);
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("Error writing theme File. Error = {0}", ex.Message));
                ret = false;
            }
            return ret;
        }
    }
}
