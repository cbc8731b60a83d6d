namespace Rallato.Office.API.InactivateProvider.Models
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    using Rallato.Persist;

    /// <summary>
    /// Represents the provider appointment book setup (ProvABSetup)
    /// </summary>
    [TableMapping("RscUse")]
    [ConstantColumnParameter("RscType", 1)]
    [ConstantColumnParameter("IFNULL(RscDate, '01/01/0001')", "01/01/0001")]
    public class ProviderApptBookSetup : PersistData
    {
        /// <summary>
        /// Gets the length of a provider ID.
        /// </summary>
        private const int ProviderIdLength = 4;

        /// <summary>
        /// Gets the maximum number of aliases allowed.
        /// </summary>
        private const int MaxNumberOfAliases = 10;

        /// <summary>
        /// Gets the number of reserved characters for aliases.
        /// </summary>
        private const int ReservedNumberOfCharactersForAliases = 40;

        private string _rscId;
        private byte[] _rscData;
        private bool _providerApptBookSetupMapped = false;
        private ProviderApptBookInfoStruct _providerApptBookSetup;
        private List<string> _aliases;

        /// <summary>
        /// Represents the ProviderApptBookInfo structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct ProviderApptBookInfoStruct
        {
            internal int RgbColor;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
            internal short[] BegTime;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
            internal short[] EndTime;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 39 * 2)]
            internal char[] BlockName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 42)]
            internal short[] BBegTime;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 42)]
            internal short[] BEndTime;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            internal char[] RscShortName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
            internal char[] AliasProv;
        }

        /// <summary>
        /// Gets or sets the external ID for this <see cref="ProviderApptBookSetup"/>.
        /// </summary>
        [ColumnMapping("RscId")]
        [KeyColumn]
        public virtual string RscId
        {
            get
            {
                return this._rscId;
            }

            set
            {
                this.SetValue(ref this._rscId, value);
            }
        }

        /// <summary>
        /// Gets or sets the blob of data returned from the RscData column.
        /// </summary>
        [ColumnMapping("RscData")]
        public virtual byte[] RscData
        {
            get
            {
                return this._rscData;
            }

            set
            {
                this.SetValue(ref this._rscData, value);
            }
        }

        /// <summary>
        /// Gets or sets the alias for this <see cref="ProviderApptBookSetup" />.
        /// </summary>
        public virtual List<string> Aliases
        {
            get
            {
                if (this._aliases == null)
                {
                    this._aliases = this.GetAliasesFromCharArray();
                }

                return this._aliases;
            }

            set
            {
                this._aliases = value;
            }
        }

        /// <summary>
        /// Gets RscData as a ProviderApptBookInfo structure.  Represents the blob of data stored in database.
        /// </summary>
        internal ProviderApptBookInfoStruct ProviderApptBookInfo
        {
            get
            {
                // The struct is mapped once per instance, so every caller shares the same arrays
                // inside the cached struct.
                if (!this._providerApptBookSetupMapped)
                {
                    // The blob is pinned only while it is copied into the struct, then the handle
                    // is freed, so the struct holds its own copy of the bytes. The result is
                    // cached and this never rereads RscData, so later writes to RscData are not
                    // seen here.
                    var h = GCHandle.Alloc(this.RscData, GCHandleType.Pinned);
                    this._providerApptBookSetup = (ProviderApptBookInfoStruct)Marshal.PtrToStructure(h.AddrOfPinnedObject(), typeof(ProviderApptBookInfoStruct));
                    h.Free();
                    this._providerApptBookSetupMapped = true;
                }

                return this._providerApptBookSetup;
            }
        }

        /// <summary>
        /// This clears all of the RscData except for the handful of bytes that represent RgbColor.
        /// </summary>
        public virtual void ClearAllRscDataExceptColor()
        {
            // The new array has the same length as the old one and starts all zero. Every byte
            // after the color is therefore cleared.
            var ret = new byte[this.RscData.Length];
            // RgbColor is an int, so this keeps the first 4 bytes. In the packed layout the color
            // is the first field, so those bytes are the color.
            var rgbColorSize = Marshal.SizeOf(this.ProviderApptBookInfo.RgbColor);

            for (var i = 0; i < rgbColorSize; i++)
            {
                ret[i] = this.RscData[i];
            }

            this.RscData = ret;
            this._providerApptBookSetupMapped = false;
            this._aliases = null;
        }

        /// <summary>
        /// Remove a provider alias.
        /// </summary>
        /// <param name="providerId">The provider ID.</param>
        public virtual void RemoveAlias(string providerId)
        {
            // List.Remove takes out only the first matching entry. A providerId that does not
            // match a 4-char slot exactly removes nothing, but the blob is still rewritten and
            // marked dirty.
            this.Aliases.Remove(providerId);
            this.UpdateRscData();
        }

        /// <summary>
        /// Converts a structure to a byte[]. Used to set the RscData.
        /// </summary>
        /// <param name="strct">The structure to convert.</param>
        /// <returns>A byte[] representing the structure.</returns>
        internal byte[] GetBytesFromStruct(ProviderApptBookInfoStruct strct)
        {
            var arrSize = Marshal.SizeOf(strct);
            var byteArr = new byte[arrSize];

            var ptr = Marshal.AllocHGlobal(arrSize);
            // With the true argument, StructureToPtr frees any old content at that pointer. Here
            // it runs on freshly allocated memory.
            Marshal.StructureToPtr(strct, ptr, true);
            Marshal.Copy(ptr, byteArr, 0, arrSize);
            Marshal.FreeHGlobal(ptr);

            return byteArr;
        }

        /// <summary>
        /// Updates RscData with the contents of ProviderApptBookInfo. Should be called instead of SetAliasesToProviderApptBookInfo and SetProviderApptBookInfoToRscData separately.
        /// </summary>
        protected virtual void UpdateRscData()
        {
            this.SetAliasesToProviderApptBookInfo();
            this.SetProviderApptBookInfoToRscData();
        }

        /// <summary>
        /// Sets the value for internal property ProviderApptBookInfo.AliasProv to property Aliases.
        /// </summary>
        protected virtual void SetAliasesToProviderApptBookInfo()
        {
            // Aliases are joined with no separator and padded with nulls to 40 chars. For example,
            // two 4-char IDs take 8 chars, followed by 32 nulls. If the joined text is longer than
            // 40 chars, only the first 40 are copied.
            var aliasArr = string.Join(string.Empty, this.Aliases).PadRight(ReservedNumberOfCharactersForAliases, '\0').ToCharArray();

            for (var i = 0; i < ReservedNumberOfCharactersForAliases; i++)
            {
                // This writes into the cached struct's AliasProv array, not into a copy. The write
                // persists because the array is a reference type, even though the property returns
                // the struct by value.
                this.ProviderApptBookInfo.AliasProv[i] = aliasArr[i];
            }
        }

        /// <summary>
        /// Sets the value for internal property ProviderApptBookInfo to property RscData.
        /// </summary>
        protected virtual void SetProviderApptBookInfoToRscData()
        {
            // The struct is written out again, bytes are copied over RscData up to the shorter of
            // the two lengths, and the entity is marked dirty. A blob longer than the struct keeps
            // its trailing bytes.
            var newRscData = this.GetBytesFromStruct(this.ProviderApptBookInfo);

            for (var i = Math.Min(newRscData.Length, this.RscData.Length) - 1; i >= 0; i--)
            {
                this.RscData[i] = newRscData[i];
            }

            this.Dirty = true;
        }

        /// <summary>
        /// Returns a List&lt;string&gt; from AliasProv (char[40] field).
        /// </summary>
        /// <returns>A list of aliases.</returns>
        protected virtual List<string> GetAliasesFromCharArray()
        {
            var aliasList = new List<string>();

            // AliasProv is 40 chars, so this yields 10 slots of 4 chars each. Empty slots come
            // back as strings of null characters, not as empty strings.
            var aliases = new string(this.ProviderApptBookInfo.AliasProv);

            for (var i = 0; i < aliases.Length; i += ProviderIdLength)
            {
                // Each slot is added whatever it holds, so the list always has 10 entries,
                // including slots made only of nulls.
                aliasList.Add(aliases.Substring(i, ProviderIdLength));
            }

            return aliasList;
        }
    }
}
