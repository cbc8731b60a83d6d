using System;

namespace Rallato.InstallHelper.Classes.DataObjects
{
    /// <summary>
    /// Store MMJ FDDBASE.MDF file properties
    /// </summary>
    public class DatabaseInfo
    {
        /// <summary>
        /// Path of the database file
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// File size in bytes
        /// </summary>
        public Int64 Size { get; set; }

        /// <summary>
        /// Last modified Date/Time of the database file
        /// </summary>
        public DateTime LastModified { get; set; }

        /// <summary>
        /// Return Bytes Size in readable format
        /// </summary>
        /// <returns></returns>
        public string GetSize()
        {
            // Returns MB below 1 GiB and GB from there up; for example, 1,610,612,736 bytes gives
            // "1.50 GB".
            double size;
            string mb, gb;

            size = (double)Size;

            mb = string.Format("{0:#,#.#0}", size / 1024 / 1024) + " MB";

            gb = string.Format("{0:#,#.#0}", size / 1024 / 1024 / 1024) + " GB";

            // 1073741824 is 1024^3 bytes, so the unit changes exactly at 1 GiB.
            if (Size < 1073741824)    //1024x1024x1024
                return mb;
            else
                return gb;
        }

        /// <summary>
        /// Database base version
        /// </summary>
        public int BaseVersion { get; set; }

        /// <summary>
        /// Check if database can be used for conversion
        /// </summary>
        public string DatabaseUseable { get; set; }
    }
}
