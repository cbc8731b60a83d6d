/*
 * Holds an ordered list of column layout elements under a string Key, and moves that list between
 * three forms: the in-memory ArrayList, the Items list that the XML engine attributes read and
 * write, and binary serialization through GetObjectData and the matching constructor. The class is
 * its own comparer, so Sort() orders elements by OriginX. DUGMetaDataSortOrdinalSorter can be
 * passed to Sort(IComparer) to order them by SortingOrdinal instead. DeepClone and SmartClone each
 * return a new collection with the same Key and freshly built elements, so edits to the copy do
 * not reach the original.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using Rallato.XMLEngine;
using System.Collections.Generic;

namespace Rallato.PORep
{
    [Serializable]
    [XMLDocument("MDArray")]
    public class DUGMetaData : IEnumerable, ISerializable, IComparer
    {
        [XMLSingleNode("Key")]
        public string Key { get; set; } = "unset";

        /// <summary>
        /// Elements stay in insertion order until a Sort call reorders them; Add skips nulls, but
        /// the Items setter copies whatever it is given.
        /// </summary>
        private ArrayList _metaData = new ArrayList();

        public DUGMetaData()
        {
        }

        public DUGMetaData(string key)
        {
            Key = key;
        }

        /// <summary>
        /// Rebuilds the collection from the entries written by GetObjectData: the entry named
        /// "MetaDataKey" restores Key, and every other entry is taken as one element and appended
        /// through Add.
        /// </summary>
        public DUGMetaData(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEnumerator sie = info.GetEnumerator();

            while (sie.MoveNext())
            {
                if (sie.Name == "MetaDataKey")
                {
                    Key = (string)sie.Value;
                }
                else
                {
                    this.Add((DUGMetaDataElement)sie.Value);
                }
            }
        }

        /// <summary>
        /// The getter builds a new list on each call, so adding to or removing from it leaves the
        /// collection unchanged; the setter replaces the whole contents.
        /// </summary>
        [XMLList("Items")]
        public List<DUGMetaDataElement> Items
        {
            get
            {
                List<DUGMetaDataElement> list = new List<DUGMetaDataElement>();
                foreach (DUGMetaDataElement element in _metaData)
                {
                    list.Add(element);
                }
                return list;
            }

            set
            {
                _metaData.Clear();
                foreach (DUGMetaDataElement element in value)
                {
                    _metaData.Add(element);
                }
            }
        }

        /// <summary>
        /// Orders by OriginX ascending through Compare below; ArrayList.Sort is not stable, so
        /// elements with equal OriginX may change places.
        /// </summary>
        public void Sort()
        {
            _metaData.Sort(this);
        }

        public void Sort(IComparer sortingClass)
        {
            _metaData.Sort(sortingClass);
        }

        public int Count
        {
            get
            {
                return _metaData.Count;
            }
        }

        public void Add(DUGMetaDataElement element)
        {
            if (element != null)
                _metaData.Add(element);
        }

        public object this[int index]
        {
            get
            {
                return _metaData[index];
            }
        }
        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return _metaData.GetEnumerator();
        }

        #endregion

        public DUGMetaData DeepClone()
        {
            DUGMetaData rHelper = new DUGMetaData();
            rHelper.Key = this.Key;
            
            foreach (DUGMetaDataElement e in this)
            {
                rHelper.Add((DUGMetaDataElement)e.Clone());
            }

            return rHelper;
        }

        /// <summary>
        /// Builds each copy by setting properties one by one. Unlike DeepClone, which goes through
        /// DUGMetaDataElement.Clone, this also carries SortingOrdinal and SortSytle across.
        /// </summary>
        public DUGMetaData SmartClone()
        {
            DUGMetaData rHelper = new DUGMetaData();
            rHelper.Key = this.Key;

            foreach (DUGMetaDataElement anElement in this)
            {
                DUGMetaDataElement metaElement = new DUGMetaDataElement();
                metaElement.ColumnAlias = anElement.ColumnAlias;
                metaElement.ColumnState = anElement.ColumnState;
                metaElement.DataColumnName = anElement.DataColumnName;
                metaElement.ESortComparer = anElement.ESortComparer;
                metaElement.HAlign = anElement.HAlign;
                metaElement.OriginX = anElement.OriginX;
                metaElement.OriginY = anElement.OriginY;
                metaElement.SortingOrdinal = anElement.SortingOrdinal;
                metaElement.SortSytle = anElement.SortSytle;
                metaElement.SpanX = anElement.SpanX;
                metaElement.SpanY = anElement.SpanY;
                metaElement.Width = anElement.Width;


                rHelper.Add(metaElement);
            }

            return rHelper;
        }

        /// <summary>
        /// Returns the first element whose DataColumnName equals the argument by case-sensitive
        /// ordinal comparison, or null when none matches.
        /// </summary>
        public DUGMetaDataElement GetElementByColumnName(string dataColumnName)
        {
            foreach (DUGMetaDataElement aElement in _metaData)
            {
                if (aElement.DataColumnName == dataColumnName)
                    return aElement;
            }

            return null;
        }

        #region ISerializable Members

        /// <summary>
        /// Each element is stored under its DataColumnName, so names must be non-null, unique
        /// within the collection and different from "MetaDataKey"; SerializationInfo.AddValue
        /// throws on a repeated name.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            IEnumerator en = _metaData.GetEnumerator();
            info.AddValue("MetaDataKey", this.Key);
            while (en.MoveNext())
            {
                DUGMetaDataElement elem = (DUGMetaDataElement)en.Current;
                info.AddValue(elem.DataColumnName, elem);
            }
        }

        #endregion

        #region IComparer Members

        /// <summary>
        /// Both arguments are cast, so anything that is not a DUGMetaDataElement throws
        /// InvalidCastException; for OriginX 3 and 5 the result is -1.
        /// </summary>
        public int Compare(object x, object y)
        {
            int xi = ((DUGMetaDataElement)x).OriginX;
            int yi = ((DUGMetaDataElement)y).OriginX;

            if (xi < yi)
            {
                return -1;
            }
            else if (xi > yi)
            {
                return 1;
            }
            return 0;
        }
        #endregion
    }

    /// <summary>
    /// Orders elements by SortingOrdinal ascending and puts unsorted ones last; ordinals 2,
    /// NOT_SORTED and 0 come out as 0, 2, NOT_SORTED.
    /// </summary>
    public class DUGMetaDataSortOrdinalSorter : IComparer
    {
        #region IComparer Members

        public int Compare(object x, object y)
        {
            int xi = ((DUGMetaDataElement)x).SortingOrdinal;
            int yi = ((DUGMetaDataElement)y).SortingOrdinal;

            // Mapping NOT_SORTED (-1) to int.MaxValue moves it behind every real ordinal; an
            // element whose ordinal is int.MaxValue ties with the unsorted ones.
            if (xi == DUGMetaDataElement.NOT_SORTED)
                xi = int.MaxValue;
            if (yi == DUGMetaDataElement.NOT_SORTED)
                yi = int.MaxValue;

            if (xi < yi)
            {
                return -1;
            }
            else if (xi > yi)
            {
                return 1;
            }
            return 0;
        }
        #endregion
    }
}
