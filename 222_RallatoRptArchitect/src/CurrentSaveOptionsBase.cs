/*
 * Defines a serializable options object that records whether its title was ever set, and a
 * serializable list of such objects. CurrentOptionsBase.DeepClone copies the title and the changed
 * flag. SaveOptionsCollection.DeepClone clones each element through that virtual method, so
 * derived types can copy their own fields. The collection stores each element under its index as
 * the key, and on deserialization it adds the values back in the order the SerializationInfo
 * enumerates them.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Rallato.RptArchitect
{
	[Serializable]
	public class CurrentOptionsBase
	{
		protected string _Title;
		private		bool	_TitleChanged;

		public CurrentOptionsBase()
		{
			_TitleChanged = false;
		}

		public CurrentOptionsBase(bool titleChanged)
		{
			_TitleChanged = titleChanged;
		}

		public override string ToString()
		{
			return Title;
		}

		public virtual CurrentOptionsBase DeepClone()
		{
			CurrentOptionsBase tmp = new CurrentOptionsBase(_TitleChanged);

			tmp._Title = _Title;
			return(tmp);
		}

		public string Title
		{
			get
			{
				return _Title;
			}
			set
			{
				// Any assignment, even of the same value, marks the title changed. Only the
				// constructor or SetTitleChanged can clear the flag.
				_TitleChanged = true;
				_Title = value;
			}
		}

		public bool TitleChanged
		{
			get
			{
				return _TitleChanged;
			}
		}

		protected void SetTitleChanged(bool changed)
		{
			_TitleChanged = changed;
		}
	}

	[Serializable]
	public class SaveOptionsCollection : IEnumerable, ISerializable, IList, ICollection
	{
		private ArrayList	_themes = new ArrayList();

		public SaveOptionsCollection()
		{
		}

		public SaveOptionsCollection(SerializationInfo info, StreamingContext context)
		{
			SerializationInfoEnumerator	serializationEnum = info.GetEnumerator();
			while(serializationEnum.MoveNext())
			{
				string	txt = serializationEnum.Name;
				// Entry names are ignored, and every value must be a CurrentOptionsBase or the
				// cast throws.
				CurrentOptionsBase	thm = (CurrentOptionsBase) serializationEnum.Value;

				this.Add(thm);
			}
		}

		public int Count
		{
			get
			{
				return _themes.Count;
			}
		}

		public void Add(CurrentOptionsBase element)
		{
			_themes.Add(element);
		}

		public object this[int index]
		{
			get
			{
				return _themes[index];
			}
		}

		public SaveOptionsCollection DeepClone()
		{
			SaveOptionsCollection tmp = new SaveOptionsCollection();

			// The foreach cast throws if an item added through the IList members is not a
			// CurrentOptionsBase.
			foreach(CurrentOptionsBase thm in this)
			{
				tmp.Add(thm.DeepClone());
			}

			return(tmp);
		}

		public IEnumerator GetEnumerator()
		{
			return _themes.GetEnumerator();
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			IEnumerator currentSOE = _themes.GetEnumerator();

			int i = 0;
			while(currentSOE.MoveNext())
			{
				CurrentOptionsBase	thm = (CurrentOptionsBase) currentSOE.Current;

				info.AddValue(i.ToString(), thm);
				i++;
			}
		}

		#region IList Members

		public bool IsReadOnly
		{
			get
			{
				return _themes.IsReadOnly;
			}
		}

		object System.Collections.IList.this[int index]
		{
			get
			{
				return _themes[index];
			}
			set
			{
				_themes[index] = value;
			}
		}

		public void RemoveAt(int index)
		{
			_themes.RemoveAt(index);
		}

		public void Insert(int index, object value)
		{
			_themes.Insert(index, value);
		}

		public void Remove(object value)
		{
			_themes.Remove(value);
		}

		public bool Contains(object value)
		{
			return _themes.Contains(value);
		}

		public void Clear()
		{
			_themes.Clear();
		}

		public int IndexOf(object value)
		{
			return _themes.IndexOf(value);
		}

		/// <summary>
		/// Unlike the public Add, this member and the other IList members accept any object.
		/// </summary>
		int System.Collections.IList.Add(object value)
		{
			return _themes.Add(value);
		}
		#endregion

		#region ICollection Members

		public bool IsFixedSize
		{
			get
			{
				return _themes.IsFixedSize;
			}
		}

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
