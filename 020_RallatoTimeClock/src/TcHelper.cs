/*
 * Shared time clock helpers: appending generated audit text to an attachment record's note, adding
 * an automatic closing punch to a day left with an unpaired punch, and turning punch times and
 * accumulated totals into display strings for a chosen format. The auto-punch path uses the note
 * helper to record that the system added the punch, and then saves the record.
 */
using System;
using System.Collections.Generic;
using Rallato.PORep.TimeClock;
using Rallato.Common.TimeClock;
using Rallato.POAssist;
using Rallato.Shared.Legacy;

namespace Rallato.TimeClock
{
	///-------------------------------------------------------------------------------------------------
	/// <summary>	A TC helper. </summary>
	///-------------------------------------------------------------------------------------------------
	internal abstract class TcHelper
	{
		#region Enums
		///-------------------------------------------------------------------------------------------------
		/// <summary>	Values that represent formatting used by various controls. </summary>
		///-------------------------------------------------------------------------------------------------
		public enum EDateStringFormat
		{
			/// <summary>
			/// Zero is kept for an invalid value; the following members number 1 to 5 in
			/// declaration order.
			/// </summary>
			InvalidFormat = 0,
			Standard,
			StandardWithDecimal,
			Military,
			MilitaryWithDecimal,
			Decimal,
		}
		#endregion

		#region Helper Methods
		/// <summary>
		/// Builds the new note as the trimmed existing note, then a blank-line separator only if
		/// that text is non-empty, then the generated modification text. For example, "Late  "
		/// becomes "Late", a blank line, and then the generated line, while an empty or
		/// whitespace-only note becomes just the generated text.
		/// </summary>
		public static void UpdateAppendNote(TimeClockAttachmentRecord source, string editingProviderId,
			PunchTimeTypeTuple puchtuple, ETimeClockNoteType eNoteType)
		{
			var t = string.Concat(
			source.Note.TrimEnd(), source.Note.TrimEnd().Length == 0 ? "" : "\r\n\r\n",
			puchtuple.GenerateModifiedNote(editingProviderId, ServerTimeFetcher.ServerTime));
			source.SetNoteText(t, eNoteType);
		}

		/// <summary>
		/// Same as the overload above, but also passes the punch's previous time to the note
		/// generator.
		/// </summary>
		public static void UpdateAppendNote(TimeClockAttachmentRecord source, string editingProviderId,
			PunchTimeTypeTuple puchtuple, ETimeClockNoteType eNoteType, TimeSpan oldTime)
		{
			var t = string.Concat(
			source.Note.TrimEnd(), source.Note.TrimEnd().Length == 0 ? "" : "\r\n\r\n",
			puchtuple.GenerateModifiedNote(editingProviderId, ServerTimeFetcher.ServerTime, oldTime));
			source.SetNoteText(t, eNoteType);
		}

		/// <summary>
		/// Acts only when the provider exists, its setup is valid and an auto-punch timeout is set,
		/// the day's punch count is odd, and the last punch is earlier than the timeout. For
		/// example, punches at 8:00, 12:00 and 13:00 with a 17:00 timeout get a 17:00 AutoPunch;
		/// four punches get nothing.
		/// </summary>
		public static void HandleAutoPunchCreation(TimeClockAttachmentRecord source, Provider provider)
		{
			if (provider != null && (provider.TimeClockSetup.IsValid) && (provider.TimeClockSetup.AutoPunchTimeout != TimeClockSetupRecord.AUTOPUNCH_NOT_SET))
			{
				if(source.Punches.Count > 0 && source.Punches.Count % 2 == 1)
				{
					if(source.Punches[source.Punches.Count -1].PTime < provider.TimeClockSetup.AutoPunchTimeout)
					{
						PunchTimeTypeTuple t = new PunchTimeTypeTuple(provider.TimeClockSetup.AutoPunchTimeout,ETCPunchType.AutoPunch);
                        // The note is appended and the record updated only if the collection
                        // accepted the new punch.
                        if (source.Punches.TryAdd(t))
                        {
                            UpdateAppendNote(source, provider.ProviderId, t, ETimeClockNoteType.SystemAdded);
                            source.Update();
                        }
                        else
                        {
                            System.Console.WriteLine("There was an error applying an autopunch. ");
                        }
					}
				}
			}
		}
		#endregion Helper Methods

		#region Formatting
		/// <summary>
		/// Adds the time to today's midnight so DateTime formatting can be used, which wraps values
		/// of 24 hours or more into the next day. For 13:30, Military gives "13:30", Decimal gives
		/// "13.50" and Standard gives "1:30 PM" in a culture that uses those designators.
		/// </summary>
		public static string TimeString(EDateStringFormat format, TimeSpan time)
		{
			DateTime value;

			switch (format)
			{
				case EDateStringFormat.Military:
				case EDateStringFormat.MilitaryWithDecimal:
					{
						value = DateTime.Today;
						value = value.Add(time);
						return value.ToString("HH:mm");
					}
				case EDateStringFormat.Decimal:
					{
						value = DateTime.Today;
						value = value.Add(time);
                        return value.TimeOfDay.TotalHours.ToString("F2");
					}
				case EDateStringFormat.Standard:
				case EDateStringFormat.StandardWithDecimal:
				default:
					{
						value = DateTime.Today;
						value = value.Add(time);
						return value.ToString("h:mm tt");
					}
			}
		}

		/// <summary>
		/// Folds whole days into the hour count: 1 day 2:05 gives "26:05" for Standard and
		/// Military. All other formats, including both WithDecimal values, give grouped total
		/// hours, so the same span shows as "26.08".
		/// </summary>
		public static string TotalsTimeString(EDateStringFormat eFormat, TimeSpan totalTime)
		{
			switch (eFormat)
			{
				case EDateStringFormat.Standard:
				case EDateStringFormat.Military:
					return String.Format("{0}:{1:D2}", (totalTime.Days * 24 + totalTime.Hours), totalTime.Minutes);
				case EDateStringFormat.Decimal:
				default:
					return String.Format("{0:N2}", totalTime.TotalHours);
			}
		}
		#endregion //formatting
	}
}
