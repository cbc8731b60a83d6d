/*
 * Describes one grid column: the data column it shows, its caption alias, its default state,
 * width, cell origin and span, horizontal alignment, and sort settings. The setters of
 * ColumnAlias, ColumnState, Width, DataColumnName, OriginX, OriginY and HAlign raise
 * MetaDataChangedHandler with a single EChangedFields flag, and only when the new value differs
 * from the stored one. SpanX, SpanY, SortingOrdinal, SortSytle and ESortComparer are plain
 * auto-properties and raise nothing. Constructors write the backing fields directly, so building
 * an element never fires the event.
 */
using System;
using Rallato.XMLEngine;

namespace Rallato.PORep
{
    [Serializable]
    [XMLDocument("MDE")]
    public class DUGMetaDataElement : ICloneable
    {
        /// <summary>
        /// Stored in SortingOrdinal for a column that takes no part in ordinal sorting;
        /// DUGMetaDataSortOrdinalSorter treats it as larger than every real ordinal.
        /// </summary>
        public const int NOT_SORTED = -1;

        [XMLSingleNode("SortOverride")]
        public ESortCompareColumnOverride ESortComparer { get; set; }

        /// <summary>
        /// Each member is a distinct bit, so values can be combined with |, although each setter
        /// here reports one flag per call.
        /// </summary>
        [Flags]
        public enum EChangedFields
        {
            None                = 0,
            Alias               = 0x1,
            Name                = 0x2,
            State               = 0x4,
            Width               = 0x8,
            OrgX                = 0x10,
            OrgY                = 0x20,
            Alignment           = 0x40,
        }

        /// <summary>
        /// NonSerialized is applied to the event's backing field, so subscribers are not written
        /// out with the element; after deserialization the event has no subscribers until they
        /// attach again.
        /// </summary>
        [field: NonSerialized]
        public event MetaDataChanged MetaDataChangedHandler;

        /// <summary>
        /// Holds the zero value none until set; Clone and both DUGMetaData clones copy it to the
        /// new element.
        /// </summary>
        public enum ESortCompareColumnOverride
        {
            none = 0,
            StringAsMoney,
            StringAsInt,
            StringAsTime,
            StringAsToothRange
        }

        public delegate void MetaDataChanged(DUGMetaDataElement changedElement, EChangedFields changedstuff);

        private string _dataColumnName;
        private string _columnAlias;
        private EDefaultColumnState _eState;
        /// <summary>
        /// The value 30 is kept only by the parameterless constructor; every other constructor
        /// overwrites it with its width argument.
        /// </summary>
        private int _columnWidth = 30;
        private int _OrgX;
        private int _OrgY;
        private EColumnHAlign _eCTAlign;

        [XMLSingleNode("SX")]
        public int SpanX { get; set; } = 1;

        [XMLSingleNode("SY")]
        public int SpanY { get; set; } = 1;

        /// <summary>
        /// Starts as NOT_SORTED, so a newly built element stays out of ordinal sorting until a
        /// position is assigned.
        /// </summary>
        [XMLSingleNode("SO")]
        public int SortingOrdinal { get; set; } = NOT_SORTED;

        /// <summary>
        /// The ordinal becomes OriginX, while OriginY stays 0 and both spans stay 1.
        /// </summary>
        public DUGMetaDataElement(string dataColumnName, string columnAlias, EDefaultColumnState eState, int ordinal, int columnWidth)
        {
            _dataColumnName = dataColumnName;
            _columnAlias = columnAlias;
            _eState = eState;
            _OrgX = ordinal;
            _columnWidth = columnWidth;
        }

        /// <summary>
        /// The eSort argument sets SortSytle.
        /// </summary>
        public DUGMetaDataElement(string dataColumnName, string columnAlias, EDefaultColumnState eState, int ordinal, int columnWidth, EColumnSortStyle eSort)
        {
            _dataColumnName = dataColumnName;
            _columnAlias = columnAlias;
            _eState = eState;
            _OrgX = ordinal;
            _columnWidth = columnWidth;
            this.SortSytle = eSort;
        }

        public DUGMetaDataElement(string dataColumnName, string columnAlias, EDefaultColumnState eState, int columnWidth, int spanX, int spanY, int orgX, int orgY)
        {
            _dataColumnName = dataColumnName;
            _columnAlias = columnAlias;
            _eState = eState;        
            _columnWidth = columnWidth;
            this.SpanX = spanX;
            this.SpanY = spanY;
            _OrgX = orgX;
            _OrgY = orgY;
        }

        public DUGMetaDataElement(string dataColumnName, string columnAlias, EDefaultColumnState eState, int columnWidth, int spanX, int spanY, int orgX, int orgY, EColumnHAlign eHAlign)
        {
            _dataColumnName = dataColumnName;
            _columnAlias = columnAlias;
            _eState = eState;        
            _columnWidth = columnWidth;
            this.SpanX = spanX;
            this.SpanY = spanY;
            _OrgX = orgX;
            _OrgY = orgY;
            _eCTAlign = eHAlign;
        }

        /// <summary>
        /// Banded layout: the column's order and band row, and how many column groups it spans.
        /// </summary>
        public DUGMetaDataElement(string dataColumnName, string columnAlias, EDefaultColumnState columnHidden, int intColumnOrder, int intWidth, int intColumnGroup, int intBandRow, short columnGroupSpan = 1, EColumnHAlign HorizontalAlignement = default)
        {
            _dataColumnName = dataColumnName;
            _columnAlias = columnAlias;
            _eState = columnHidden;
            _columnWidth = intWidth;
            _OrgX = intColumnOrder;
            _OrgY = intBandRow;
            SpanX = columnGroupSpan;
            _eCTAlign = HorizontalAlignement;
        }

        public DUGMetaDataElement() { }

        /// <summary>
        /// All of the changing setters notify subscribers through this method; the null check
        /// covers an element with no subscribers, including one that has just been deserialized.
        /// </summary>
        private void OnMetaDataChanged(EChangedFields fields)
        {
            if (this.MetaDataChangedHandler != null)
            {
                this.MetaDataChangedHandler(this, fields);
            }
        }
        #region properties
        [XMLSingleNode("ColAlias")]
        public string ColumnAlias
		{
			get
            {
              return _columnAlias;
            }
            set
            {
                // String inequality compares text, so assigning an equal string raises no event.
                if (_columnAlias != value)
                {
                    _columnAlias = value;
                    this.OnMetaDataChanged(EChangedFields.Alias);
                }
            }
        }

        [XMLSingleNode("ColState")]
        public EDefaultColumnState ColumnState
        {
            get
            {
                return _eState;
            }
            set
            {
                if (_eState != value)
                {
                    _eState = value;
                    this.OnMetaDataChanged(EChangedFields.State);
                }
            }
        }

        [XMLSingleNode("ColWidth")]
        public int Width
        {
            get
            {
                return _columnWidth;
            }
            set
            {
                if (_columnWidth != value)
                {
                    _columnWidth = value;
                    this.OnMetaDataChanged(EChangedFields.Width);
                }
            }
        }
        
        [XMLSingleNode("DataColumn")]
        public string DataColumnName
        {
            get
            {
                return _dataColumnName;
            }
            set
            {
                if (_dataColumnName != value)
                {
                    _dataColumnName = value;
                    this.OnMetaDataChanged(EChangedFields.Name);
                }
            }
        }

        [XMLSingleNode("OX")]
        public int OriginX
        {
            get { return _OrgX; }
            set 
            {
                if (_OrgX != value)
                {
                    _OrgX = value;
                    this.OnMetaDataChanged(EChangedFields.OrgX);
                }
            }
        }

        [XMLSingleNode("OY")]
        public int OriginY
        {
            get { return _OrgY; }
            set
            {
                if (_OrgY != value)
                {
                    _OrgY = value;
                    this.OnMetaDataChanged(EChangedFields.OrgY);
                }
            }
        }

        [XMLSingleNode("HAlign")]
        public EColumnHAlign HAlign
        {
            get { return _eCTAlign; }
            set 
            {
                if (_eCTAlign != value)
                {
                    _eCTAlign = value;
                    this.OnMetaDataChanged(EChangedFields.Alignment);
                }
                _eCTAlign = value;
            }
        }

        [XMLSingleNode("SS")]
        public EColumnSortStyle SortSytle { get; set; }

#endregion

        /// <summary>
        /// Returns the alias as the display text; the result is null when no alias was set.
        /// </summary>
        public override string ToString()
        {
            return _columnAlias;
        }

        #region clone function

        /// <summary>
        /// Copies through the eight-argument constructor, so no change event fires, and then sets
        /// HAlign and ESortComparer. SortingOrdinal stays at NOT_SORTED and SortSytle stays at its
        /// default, and the copy starts with no event subscribers.
        /// </summary>
        public object Clone()
        {
            return new DUGMetaDataElement(_dataColumnName, _columnAlias, _eState, _columnWidth, this.SpanX, this.SpanY, _OrgX, _OrgY)
            {
                HAlign = this.HAlign,
                ESortComparer = this.ESortComparer
            };
        }

        #endregion
    }
}
