using System;
using System.Collections.Generic;
using System.Text;

using TallaZa.Interfaces;

namespace TallaZa.BusinessLogic
{
    /// <summary>
    /// Helper class to read and write data to ini type file.
    /// </summary>
    public class IniSettingsAdapter : IIniSettingsAdapter
    {
        #region Constants
        private const string DefaultEncoding = "windows-1252";
        private const int BufferSize = 4096;
        private const string INVALID_OPERATION_EXCEPTION_TEXT = "File name cannot be null or empty.";
        #endregion Constants

        /// <summary>
        /// The name of ini file.
        /// </summary>
        #region Fields
        private readonly string iniFileName;
        private readonly INativeApiHelper nativeApiHelper;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Constructor of the helper class.
        /// </summary>
        /// <param name="iniFileName">Full path to ini file name. Value from this parameter is assigned to <see cref="iniFileName"/> class variable.</param>
        public IniSettingsAdapter(string iniFileName, IIocContainer container)
        {
            this.iniFileName = iniFileName;
            this.nativeApiHelper = container.ResolveNativeApiHelper();
        }
        #endregion Constructors

        #region methods
        /// <summary>
        /// Reads values from ini file. If value or empty returns the <paramref name="Default"/> value.
        /// </summary>
        /// <param name="Section">Actual section in the ini file.</param>
        /// <param name="Key">The key to read values.</param>
        /// <param name="Default">The default value.</param>
        /// <returns>String value from ini file or the default value.</returns>
        /// <exception cref="ArgumentException">If the class variable <see cref="iniFileName"/> is null or empty.</exception>
        public string GetIniStringOrDefault(string Section, string Key, string Default)
        {
            if (string.IsNullOrWhiteSpace(iniFileName))
            {
                throw new ArgumentException(INVALID_OPERATION_EXCEPTION_TEXT);
            }

            int charCount;
            byte[] ret = new byte[BufferSize];

            charCount = nativeApiHelper.GetIniValue(Section, Key, Default, ret, BufferSize, iniFileName);
            string result = Encoding.GetEncoding(DefaultEncoding).GetString(ret, 0, charCount).TrimEnd((char)0) ?? Default;

            return result;
        }

        /// <summary>
        /// Gets an enumeration of all the keys in section <paramref name="sectionName"/>.
        /// </summary>
        /// <param name="sectionName">Section name</param>
        /// <returns>The keys.</returns>
        /// <exception cref="ArgumentException">If the class variable <see cref="iniFileName"/> is null or empty.</exception>
        public IEnumerable<string> GetIniSectionKeyNames(string sectionName)
        {
            if (string.IsNullOrWhiteSpace(iniFileName))
            {
                throw new ArgumentException(INVALID_OPERATION_EXCEPTION_TEXT);
            }

            int charCount;
            byte[] ret = new byte[BufferSize];

            charCount = nativeApiHelper.GetIniValue(sectionName, null, null, ret, BufferSize, iniFileName);

            return new List<string>(Encoding.GetEncoding(DefaultEncoding).GetString(ret, 0, charCount).TrimEnd((char)0).Split(new[] { (char)0 }));
        }

        /// <summary>
        /// Gets an enumeration of all the section names in the ini file.
        /// </summary>
        /// <returns>An enumeration of all the section names in the ini file.</returns>
        /// <exception cref="ArgumentException">If the class variable <see cref="iniFileName"/> is null or empty.</exception>
        public IEnumerable<string> GetIniSectionNames()
        {
            if (string.IsNullOrWhiteSpace(iniFileName))
            {
                throw new ArgumentException(INVALID_OPERATION_EXCEPTION_TEXT);
            }

            return GetIniSectionKeyNames(null);
        }

        /// <summary>
        /// Writes <paramref name="Value"/> in ini file. 
        /// </summary>
        /// <param name="Section">The section in the ini file</param>
        /// <param name="Key">The key to write in ini file.</param>
        /// <param name="Value">The value to write in ini file.</param>
        /// <returns>The return value is zero when there is insufficient space to store all the keys associated with the section.</returns>
        /// <exception cref="ArgumentException">If the class variable <see cref="iniFileName"/> is null or empty.</exception>
        public int WriteIniString(string Section, string Key, string Value)
        {
            if (string.IsNullOrWhiteSpace(iniFileName))
            {
                throw new ArgumentException(INVALID_OPERATION_EXCEPTION_TEXT);
            }

            return nativeApiHelper.WriteIniValue(Section, Key, Value, iniFileName);
        }

        /// <summary>
        /// Remove value of <paramref name="Key"/> in <paramref name="Section"/> in ini file. 
        /// </summary>
        /// <param name="Section">The section in the ini file</param>
        /// <param name="Key">The key to remove in ini file.</param>
        /// <returns>The return value is zero when there is insufficient space to store all the keys associated with the section.</returns>
        /// <exception cref="ArgumentException">If the class variable <see cref="iniFileName"/> is null or empty.</exception>
        public int RemoveIniValue(string Section, string Key)
        {
            if (string.IsNullOrWhiteSpace(iniFileName))
            {
                throw new ArgumentException(INVALID_OPERATION_EXCEPTION_TEXT);
            }

            return nativeApiHelper.WriteIniValue(Section, Key, null, iniFileName);
        }
        #endregion methods
    }
}
