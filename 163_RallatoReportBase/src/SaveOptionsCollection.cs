/*
 * Keeps report option objects in an ArrayList and exposes them through IList. Serialization writes
 * each element under its position ("0", "1", ...), and the deserialization constructor adds the
 * entries back in the order SerializationInfo yields them. DeepClone builds a new collection from
 * each element's own DeepClone, keeping the order.
 */
using System;
using System.Runtime.Serialization;
using System.Collections;

namespace Rallato.ReportBase
{
	[Serializable]
	public class SaveOptionsCollection : IEnumerable, ISerializable, IList, ICollection
	{
		
		/// <summary>
		/// The loop casts each element to CurrentOptionsBase, so an object of another type inserted
		/// through IList makes this throw InvalidCastException.
		/// </summary>
		public SaveOptionsCollection DeepClone()
		{
			SaveOptionsCollection b = new SaveOptionsCollection();
			foreach(CurrentOptionsBase c in this)
			{
				b.Add(c.DeepClone());
			}
			return b;
		}

		/// <summary>
		/// Entry names are ignored; each value must be a CurrentOptionsBase, or the cast throws.
		/// </summary>
		public SaveOptionsCollection(SerializationInfo info,StreamingContext context)
		{
			SerializationInfoEnumerator infoEnum = info.GetEnumerator();
			while (infoEnum.MoveNext())
			{
				string name = infoEnum.Name;
				CurrentOptionsBase theme = (CurrentOptionsBase)infoEnum.Value;
				Add(theme);
			}
		}

		private ArrayList m_themes = new ArrayList();
		public SaveOptionsCollection()
		{
		}

		public int Count
		{
			get{return m_themes.Count;}
		}

		public void Add(CurrentOptionsBase element)
		{
			m_themes.Add(element);
		}

		/// <summary>
		/// This indexer only reads; replacing an element goes through the explicit IList indexer.
		/// </summary>
		public object this[int index]
		{
			get
			{
				return m_themes[index];
			}
		}
		public IEnumerator GetEnumerator()
		{
			return m_themes.GetEnumerator();
		}

		public void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			IEnumerator e = m_themes.GetEnumerator();
			int secNum = 0;
			while (e.MoveNext())
			{
				CurrentOptionsBase theme = (CurrentOptionsBase)e.Current;
				info.AddValue(Convert.ToString(secNum),theme);
				secNum++;
			}
		}


		#region IList Members

		public bool IsReadOnly
		{
			get
			{
				return m_themes.IsReadOnly;
			}
		}

		object IList.this[int index]
		{
			get
			{
				return m_themes[index];
			}
			set
			{
				m_themes[index]=value;
			}
		}

		public void RemoveAt(int index)
		{
			m_themes.RemoveAt(index);
		}

		public void Insert(int index, Object value)
		{
			m_themes.Insert(index,value);
		}

		public void Remove(Object value)
		{
			m_themes.Remove(value);
		}

		public bool Contains(Object value)
		{
			return m_themes.Contains(value);
		}

		public void Clear()
		{
			m_themes.Clear();
		}

		public int IndexOf(Object value)
		{
			return m_themes.IndexOf(value);
		}

		/// <summary>
		/// Unlike the typed Add, this accepts any object and returns its new index.
		/// </summary>
		int IList.Add(Object value)
		{
			return m_themes.Add(value);
		}

		public bool IsFixedSize
		{
			get
			{
				return m_themes.IsFixedSize;
			}
		}

		#endregion

		#region ICollection Members

		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		public void CopyTo(Array array, int index)
		{
		}

		public object SyncRoot
		{
			get
			{
				return null;
			}
		}

		#endregion
	}
}
