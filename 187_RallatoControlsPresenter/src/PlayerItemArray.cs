using System;
using System.Collections;
using Rallato.POAssist;
namespace Rallato.Controls.Presenter
{
	/// <summary>
	/// Summary description for PlayerItemArray what monitors player item array events.
	/// </summary>
	public class PlayerItemArray:System.Collections.ICollection, System.Collections.IEnumerable, System.Collections.IList
	{
		public event InfoChanged InfoChangedEvent;
		private ArrayList m_arrayList = new ArrayList();
		/// <summary>
		/// While true, OnInfoChanged drops every notice; AddRange sets it so that a batch raises
		/// one INSERT notice for the whole array instead of one per item.
		/// </summary>
		private bool m_eventFireSuspended = false;
		/// <summary>
		/// Next Key to hand out. Add and Insert assign it and then increment it, and neither Remove
		/// nor Clear resets it, so keys keep rising for the life of the array.
		/// </summary>
		private int m_nextKey = 0;
	
		#region Constructor
		
		/// <summary>
		/// Constructor for class.
		/// </summary>
		public PlayerItemArray()
		{
		}
		#endregion
	
		/// <summary>
		/// Add an array of PlayerItems at the same time.
		/// This is required for inserting PlayerItem given POA cases
		/// in order to suppress redundant events.
		/// </summary>
		/// <param name="newItems"> Array of PlayerItem to be inserted </param>
		public void AddRange(PlayerItem[] newItems)
		{
			m_eventFireSuspended = true ;
			foreach ( PlayerItem item in newItems )
			{
				Add( item );
			}
			m_eventFireSuspended = false ;

			// The one notice lists every element of newItems, including any that Add turned away
			// as duplicates. An empty array still raises one notice, and a null array throws in
			// the loop above.
			POAEventArgs args = new POAEventArgs(EInfoChangedReason.Action, EPOAEventSpecifics.Insert);
			args.ModifiedObjects = newItems;
			OnInfoChanged(args);
		}

		#region ICollection Members

		/// <summary>
		/// Get a boolean indicating whether the ArrayList synchronized.
		/// </summary>
		public bool IsSynchronized
		{
			get
			{
				return this.m_arrayList.IsSynchronized;
			}
		}

		/// <summary>
		/// Get the number of contained elements.
		/// </summary>
		public int Count
		{
			get
			{
				return this.m_arrayList.Count;
			}
		}

		/// <summary>
		/// Method CopyTo
		/// </summary>
		/// <param name="array"> Array </param>
		/// <param name="index"> int </param>
		public void CopyTo(Array array, int index)
		{
			this.m_arrayList.CopyTo(array,index);
		}

		/// <summary>
		/// Get this instance.
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return this.m_arrayList.SyncRoot;
			}
		}

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Method GetEnumerator
		/// </summary>
		/// <returns>  </returns>
		public IEnumerator GetEnumerator()
		{
			return this.m_arrayList.GetEnumerator();
		}

		#endregion

		#region IList Members

		/// <summary>
		/// Get a boolean designating whether this is the ArrayList is read only.
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				return this.m_arrayList.IsReadOnly;
			}
		}

		/// <summary>
		/// Index
		/// </summary>
		public object this[int index]
		{
			get
			{
				return this.m_arrayList[index];
			}
			set
			{
				// Replacing an item this way assigns no Key and skips the Description check that
				// Add applies.
				this.m_arrayList[index] = value;
				POAEventArgs args = new POAEventArgs(EInfoChangedReason.Action, EPOAEventSpecifics.Update);
				args.ModifiedObjects = new object[]{value};
				OnInfoChanged(args);
			}
		}

		/// <summary>
		/// Method RemoveAt
		/// </summary>
		/// <param name="index"> int </param>
		public void RemoveAt(int index)
		{
			POAEventArgs args = new POAEventArgs(EInfoChangedReason.Action, EPOAEventSpecifics.Delete);
			// The item is read before RemoveAt so that the DELETE notice can still name it.
			args.ModifiedObjects = new object[]{this.m_arrayList[index]};
			this.m_arrayList.RemoveAt(index);
			OnInfoChanged(args);
		}

		/// <summary>
		/// Method Insert
		/// </summary>
		/// <param name="index"> int </param>
		/// <param name="value"> object </param>
		public void Insert(int index, object value)
		{
			(value as PlayerItem).Key = m_nextKey ;
			// Insert takes the next Key like Add but does not check for a duplicate Description. A
			// value that is not a PlayerItem throws before the list changes.
			m_nextKey++ ;
			this.m_arrayList.Insert(index, value);
			POAEventArgs args = new POAEventArgs(EInfoChangedReason.Action, EPOAEventSpecifics.Insert);
			args.ModifiedObjects = new object[]{value};
			OnInfoChanged(args);
		}

		/// <summary>
		/// Method Remove
		/// </summary>
		/// <param name="value"> object </param>
		public void Remove(object value)
		{
			// The DELETE notice is raised even when value was not in the list.
			this.m_arrayList.Remove(value);
			POAEventArgs args = new POAEventArgs(EInfoChangedReason.Action, EPOAEventSpecifics.Delete);
			args.ModifiedObjects = new object[]{value};
			OnInfoChanged(args);
		}

		/// <summary>
		/// Method Contains
		/// </summary>
		/// <param name="value"> object </param>
		/// <returns>  </returns>
		public bool Contains(object value)
		{
			return this.m_arrayList.Contains(value);
		}

		/// <summary>
		/// Method Clear
		/// </summary>
		public void Clear()
		{
			this.m_arrayList.Clear();
			// Clear names no items; listeners get reason ALL and must rebuild from the current
			// contents.
			OnInfoChanged(new POAEventArgs(EInfoChangedReason.CollectionCleared ) );
		}

		/// <summary>
		/// Method IndexOf
		/// </summary>
		/// <param name="value"> object </param>
		/// <returns>  </returns>
		public int IndexOf(object value)
		{
			return this.m_arrayList.IndexOf(value);
		}

		/// <summary>
		/// Method Add
		/// </summary>
		/// <param name="value"> object </param>
		/// <returns>  </returns>
		public int Add(object value)
		{
			// An item whose Description equals, by ordinal string comparison, one already stored
			// is rejected with -1, and no notice is raised.
			for ( int i = 0 ; i < m_arrayList.Count ; i++ )
			{
				PlayerItem item = (PlayerItem) m_arrayList [ i ] ;
				if ( (value as PlayerItem ).Description == item.Description )
				{
					return -1 ;
				}
			}

			this.m_arrayList.Add(value);
			(value as PlayerItem).Key = m_nextKey ;
			m_nextKey++ ;
			POAEventArgs args = new POAEventArgs(EInfoChangedReason.Action, EPOAEventSpecifics.Insert);
			args.ModifiedObjects = new object[]{value};
			OnInfoChanged(args);
			// Returns the counter after the increment, that is the new Key plus one, not a list
			// index. The first item added to a new array gets Key 0, and the call returns 1.
			return m_nextKey ;
		}

		/// <summary>
		/// Get a boolean indicating whether this array is of a fixed size.
		/// </summary>
		public bool IsFixedSize
		{
			get
			{
				return this.m_arrayList.IsFixedSize;
			}
		}

		#endregion

		#region Event handling

		/// <summary>
		/// Method OnInfoChanged
		/// </summary>
		/// <param name="e"> POAEventArgs </param>
		public void OnInfoChanged(POAEventArgs e)
		{
			// Fire event
			if ( InfoChangedEvent != null && ! m_eventFireSuspended )
			{
				InfoChangedEvent ( this, e );
			}
		}
		#endregion
	}
}
