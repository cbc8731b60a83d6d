using System;
using System.Collections.Generic;
using Rallato.Common.TimeClock;
using Rallato.Persist;

namespace Rallato.PORep.TimeClock
{
	/// <summary>
	/// Punches array class overrides the add method of List
	/// so that only 16 punches can be added.
	/// </summary>
	public class PunchesArray : List<PunchTimeTypeTuple>
	{
		/// <summary>
		/// Upper bound on stored entries, counting blank and deleted slots as well as valid
		/// punches.
		/// </summary>
		public const int MAX_PUNCHES = 16;

		/// <summary>
		/// Hides List.Add, so calls made through a List&lt;PunchTimeTypeTuple&gt; reference skip
		/// this limit. When full, the last slot is overwritten only if it is blank or deleted;
		/// otherwise this throws. A blank punch is dropped when the list is not full.
		/// </summary>
		public new void Add(PunchTimeTypeTuple item)
		{
			if (TotalCount == MAX_PUNCHES)
			{
				// Sorting puts valid punches first, then deleted, then blank, so the last slot is
				// the one most likely to be free.
				if (this[TotalCount - 1].PType == ETCPunchType.NotPunched || this[TotalCount - 1].PType == ETCPunchType.DeletedPunch)
				{
					this[TotalCount - 1] = item;
				}
				else
				{
					throw new OverflowException("You may only add up to 16 punches");
				}
			}
			else if (item.PType != ETCPunchType.NotPunched)
			{
				base.Add(item);
			}
			// Re-sorts after every change so valid punches stay at the front, which Count and
			// CalculatePunchedInTime depend on.
			Sort();
		}

		/// <summary>
		/// Attempts to add a punch time, if the data in the Queue is full 
		/// or the time is already in use this will return false.  
		/// Otherwise it returns true and completes the operation.
		/// </summary>
		/// <param name="item">The item to be added</param>
		/// <returns>whether or not the punch was added or not</returns>
		public bool TryAdd(PunchTimeTypeTuple item)
		{
			// A matching time blocks the add unless the existing punch is deleted; a deleted punch
			// at the same time may be reused by a live one.
			foreach (PunchTimeTypeTuple e in this)
			{
				if (e.PType != ETCPunchType.NotPunched && e.PTime == item.PTime)
				{
					if (e.PType == item.PType)
						return false;

					if (e.PType != ETCPunchType.DeletedPunch)
					{
						return false;
					}
				}
			}

			// Room left, so Add appends (or drops a blank item) and this still reports true.
			if (TotalCount < MAX_PUNCHES)
			{
				Add(item);
				return true;
			}

			// List is full: reuse a blank slot first, then a deleted one, editing the entry in
			// place and re-sorting.
			foreach (PunchTimeTypeTuple e in this)
			{
				if (e.PType == ETCPunchType.NotPunched)
				{
					e.PType = item.PType;
					e.PTime = item.PTime;
					Sort();
					return true;
				}
			}

			foreach (PunchTimeTypeTuple e in this)
			{
				if (e.PType == ETCPunchType.DeletedPunch)
				{
					e.PType = item.PType;
					e.PTime = item.PTime;
					Sort();
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Uses the hiding Count, so this is the last valid punch, not the last stored entry; null
		/// when there are no valid punches.
		/// </summary>
		public PunchTimeTypeTuple LastPunch
		{
			get
			{
				if (Count == 0)
					return null;
				else
					return this[Count - 1];
			}
		}

		/// <summary>
		/// Returns the number of punches in the queue that
		/// are valid (ie not empty, not deleted )
		/// </summary>
		public new int Count
		{
			// Counts only the leading run of valid punches and stops at the first blank or deleted
			// one, so it is correct only while the list is sorted.
			get
			{
				int counter = 0;
				foreach (PunchTimeTypeTuple e in this)
				{
					if (e.PType != ETCPunchType.AutoPunch &&
						e.PType != ETCPunchType.ManualPunch &&
						e.PType != ETCPunchType.ModifiedPunch)
						break;

					counter++;
				}

				return counter;
			}
		}

		/// <summary>
		/// Raw number of stored entries, including blank and deleted slots.
		/// </summary>
		public int TotalCount
		{
			get
			{
				return base.Count;
			}
		}

		/// <summary>
		/// Calculates total punched in time from the values in the punches array.
		/// Ignores deleted, empty and punked out punches. 
		/// If the total punch count is odd, does not include the last
		/// valid punch in the count (does not account for time till now).
		/// </summary>
		/// <returns>The total time punched in</returns>
		public TimeSpan CalculatePunchedInTime()
		{
			// Pairs valid punches as in/out from the end backwards; e.g. 8:00, 12:00, 13:00, 17:00
			// gives 4h + 4h = 8h. With an odd count the last unmatched punch is skipped.
			TimeSpan total = new TimeSpan();

			Sort();
			// Count is read after Sort so only the sorted valid prefix is paired.
			int i = Count;
			if (i % 2 == 1)
				i--;

			while (i-- > 0)
			{
				total += this[i].PTime.Subtract(this[i - 1].PTime);
				i--;
			}

			return total;
		}

		public bool TimeInUse(TimeSpan checkMe)
		{
			// Count is read before the sort here, so it relies on the list already being sorted.
			int i = Count;
			Sort();
			while (i-- > 0)
			{
				if (this[i].PTime.CompareTo(checkMe) == 0)
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Holds punch times in tuple value objects
	/// </summary>
	public class PunchTimeTypeTuple : IComparable<PunchTimeTypeTuple>
	{
		/// <summary>
		/// Default for the old time in notes that are not about a modification.
		/// </summary>
		private readonly TimeSpan EMPTY_TIME = new TimeSpan(0, 0, 0);

		public PunchTimeTypeTuple(TimeSpan timeSpan, ETCPunchType epType)
		{
			PType = epType;
			PTime = timeSpan;
		}

		/// <summary>
		/// Blank slot: zero time with type None, which sorts after every other punch.
		/// </summary>
		public static PunchTimeTypeTuple CreateBlankPunch()
		{
			return new PunchTimeTypeTuple(new TimeSpan(0, 0, 0), ETCPunchType.NotPunched);
		}

		public PunchTimeTypeTuple Clone()
		{
			return new PunchTimeTypeTuple(PTime, PType);
		}

		public ETCPunchType PType { get; set; }

		public TimeSpan PTime { get; set; }

		/// <summary>
		/// Generates a new note to append to the seesion note.
		/// </summary>
		/// <param name="userId">The user that made the modification</param>
		/// <param name="ServerTime">The current time on the server</param>
		/// <returns>The note to append</returns>
		public string GenerateModifiedNote(string userId, DateTime ServerTime)
		{
			// No old time is given; only the UserModifiedTime note reads it.
			return GenerateModifiedNote(userId, ServerTime, EMPTY_TIME);
		}

		/// <summary>
		/// Generates a new note to append to the session note.
		/// </summary>
		/// <param name="userId">The user that made the modification</param>
		/// <param name="ServerTime">The current time on the server</param>
		/// <param name="oldTime">The old timespan</param>
		/// <returns>The note to append</returns>
		public string GenerateModifiedNote(string userId, DateTime ServerTime, TimeSpan oldTime)
		{
			string retVal = string.Empty;

			// Times are shown by adding the span to today's date, so spans of 24h or more appear
			// as a time on a later day.
			switch (PType)
			{
				case ETCPunchType.AutoPunch:
					retVal = String.Format("An autopunch punch time was added for {0}", DateTime.Today.Add(PTime).ToString("h:mm tt"));
					break;

				case ETCPunchType.DeletedPunch:
					{
						if (string.IsNullOrEmpty(userId))
						{
							retVal = String.Format("The punch time {0} was deleted on {1} at {2}", DateTime.Today.Add(PTime).ToString("h:mm tt"), ServerTime.ToString("d"), ServerTime.ToString("h:mm tt"));
						}
						else
						{
							retVal = String.Format("The punch time {0} was deleted by {1} on {2} at {3}", DateTime.Today.Add(PTime).ToString("h:mm tt"), userId, ServerTime.ToString("d"), ServerTime.ToString("h:mm tt"));
						}
					}
					break;

				case ETCPunchType.ManualPunch:
					if (string.IsNullOrEmpty(userId))
					{
						retVal = String.Format("The punch time {0} was added on {1} at {2}", DateTime.Today.Add(PTime).ToString("h:mm tt"), ServerTime.ToString("d"), ServerTime.ToString("h:mm tt"));
					}
					else
					{
						retVal = String.Format("The punch time {0} was added by {1} on {2} at {3}", DateTime.Today.Add(PTime).ToString("h:mm tt"), userId, ServerTime.ToString("d"), ServerTime.ToString("h:mm tt"));
					}
					break;

				case ETCPunchType.ModifiedPunch:
					if (string.IsNullOrEmpty(userId))
					{
						retVal = String.Format("The punch time {0} was changed to {1}  on {2} at {3}.", DateTime.Today.Add(oldTime).ToString("h:mm tt"), DateTime.Today.Add(PTime).ToString("h:mm tt"), ServerTime.ToString("d"), ServerTime.ToString("h:mm tt"));
					}
					else
					{
						retVal = String.Format("The punch time {0} was changed to {1} by {2} on {3} at {4}.", DateTime.Today.Add(oldTime).ToString("h:mm tt"), DateTime.Today.Add(PTime).ToString("h:mm tt"), userId, ServerTime.ToString("d"), ServerTime.ToString("h:mm tt"));
					}
					break;

				// Unhandled types, such as None, give an empty note.
				default:
					System.Console.WriteLine("Unexpected punch time encountered, no note will be generated");
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Order is valid punches by time, then deleted, then blank. Deleted and blank entries
		/// compare equal among themselves regardless of time.
		/// </summary>
		public int CompareTo(PunchTimeTypeTuple other)
		{
			switch (PType)
			{
				case ETCPunchType.NotPunched:
					{
						if (other.PType == ETCPunchType.NotPunched)
							return 0;
						else
							return 1;
					}

				case ETCPunchType.AutoPunch:
				case ETCPunchType.ManualPunch:
				case ETCPunchType.ModifiedPunch:
					{
						if (other.PType == ETCPunchType.NotPunched || other.PType == ETCPunchType.DeletedPunch)
							return -1;
						else
						{
							// Spans of 24h or more are compared by time of day only, dropping the
							// day part; e.g. 1.02:00 sorts like 02:00.
							if (PTime.TotalHours >= 24 || other.PTime.TotalHours >= 24)
							{
								TimeSpan a = new TimeSpan(PTime.Hours, PTime.Minutes, PTime.Seconds);
								TimeSpan b = new TimeSpan(other.PTime.Hours, other.PTime.Minutes, other.PTime.Seconds);
								return a.CompareTo(b);
							}
							else
								return PTime.CompareTo(other.PTime);
						}
					}

				case ETCPunchType.DeletedPunch:
					{
						if (other.PType == ETCPunchType.DeletedPunch)
							return 0;
						else if (other.PType == ETCPunchType.NotPunched)
							return -1;
						else
							return 1;
					}

				// Any other type compares equal to everything.
				default:
					// this should not happen
					return 0;
			}
		}
	}
}
