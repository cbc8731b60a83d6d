/*
 * Maps rows of operatory_view to operatory records keyed by the OpId column. The key is exposed as
 * RscId, and also as UniqueKey for code that works through IUniqueEntity. Changes to Title call a
 * virtual RaisePropertyChanged hook that does nothing here. Records sort by comparing RscId
 * character by character.
 */
using System;
using Rallato.Persist;

namespace Rallato.PORep.Misc
{
    [TableMapping("operatory_view"), IgnoreAutoTimestamp]
    public class RscOpRecord : Persistent, IComparable<RscOpRecord>, IExtentablePersistent, IUniqueEntity
    {
        private string _rscId;
        private byte _idNum;
        private string _title;

        public RscOpRecord()
        {
        }

        /// <summary>
        /// The id is trimmed and cut to its first four characters before loading; for example "
        /// OP123 " becomes "OP12".
        /// </summary>
        public RscOpRecord(string rscId)
        {
            string opId = rscId.Trim();
            if (opId.Length > 4)
            {
                opId = opId.Substring(0, 4);
            }
            this.Load<RscOpRecord>(opId);
        }

        [ColumnMapping("OpId"), AutoNumber, KeyColumn]
        public string RscId
        {
            get
            {
                return _rscId;
            }
            set
            {
                if (_rscId != value)
                {
                    base.Dirty = true;
                    _rscId = value;
                }
            }
        }

        [ColumnMapping("IdNum")]
        public byte IdNum
        {
            get
            {
                return _idNum;
            }
            set
            {
                if (_idNum != value)
                {
                    base.Dirty = true;
                    _idNum = value;
                }
            }
        }

        [ColumnMapping("Title")]
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                if (_title != value)
                {
                    base.Dirty = true;
                    _title = value;
                    this.RaisePropertyChanged("Title");
                }
            }
        }

        /// <summary>
        /// It is empty here; a derived class can override it to react to Title changes.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {

        }

        #region IExtentablePersistent Members

        public object Extension { get; set; }

        #endregion

        #region IUniqueEntity Members

        public object UniqueKey
        {
            get
            {
                return this.RscId;
            }
            set
            {
                // A null key becomes the empty string, and any other object is stored through
                // ToString; the RscId setter then raises Dirty if the text differs.
                this.RscId = (value == null) ? string.Empty : value.ToString();
            }
        }

        #endregion


        #region IComparable<RscOpRecord> Members

        public int CompareTo(RscOpRecord other)
        {
            char[] thisOpIdAsChar = this._rscId.ToCharArray();
            char[] otherOpIdAsChar = other.RscId.ToCharArray();

            int result = 0;
            // The loop stops at the first differing character or at the end of the shorter id; if
            // one id is a prefix of the other, such as "OP1" and "OP12", the result is 0.
            // char.CompareTo orders by code unit.
            for (int i = 0; (i < thisOpIdAsChar.Length && i < otherOpIdAsChar.Length && result == 0); ++i)
            {
                result = thisOpIdAsChar[i].CompareTo(otherOpIdAsChar[i]);
            }

            return result;
        }

        #endregion
    }
}
