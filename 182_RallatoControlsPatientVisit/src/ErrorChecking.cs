/*
 * Validates Windows Forms inputs: text and date ranges, a provider code and an operatory code.
 * Each check returns true when valid; otherwise it focuses and selects the offending or From
 * control and returns false.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Rallato.Persist;
using Rallato.PORep.Misc;
using Rallato.PORep.Practice;
namespace Rallato.Controls.PatientVisit
{
	public class ErrorChecking
	{
		public static bool CheckFromTo(TextBox textBoxFrom, TextBox textBoxTo)
		{
			// <ALL> in either box accepts the range without comparing the two texts.
			const String sALL = "<ALL>";
			bool valueBool = false;
			if (String.Compare(textBoxFrom.Text, sALL) == 0 ||	
				String.Compare(textBoxTo.Text,   sALL) == 0)
			{
				valueBool = true;
			}
			else
			{
				// Text comparison, not numeric: From "10", To "9" passes since '1' sorts before
				// '9'.
				if (String.Compare(textBoxFrom.Text, textBoxTo.Text) <= 0)
				{
					valueBool = true;
				}
			}

			if (!valueBool)
			{
				textBoxFrom.Focus();
				textBoxFrom.SelectAll();
			}
			return valueBool;
		}

		public static bool CheckProvider(TextBox textBox)
		{
			bool valueBool = false;

			if (String.Compare("<ALL>", textBox.Text) == 0)
			{
				valueBool = true;
			}

			if (!valueBool)
			{
				// Other text passes only if the record built from it has a non-null ProviderId.
				ProviderRecord providerRecord = new ProviderRecord(
					textBox.Text);
				if (providerRecord			!= null &&
					providerRecord.ProviderId != null)
				{
					valueBool = true;
				}
			}

			if (!valueBool)
			{
				textBox.Focus();
				textBox.SelectAll();
			}
			return valueBool;
		}

		public static bool CheckOperatory(TextBox textBox, EntityCollection<RscOpRecord> operatoryRecords)
		{
			bool valueBool = false;

			if (String.Compare("<ALL>", textBox.Text) == 0)
			{
				valueBool = true;
			}

			if (!valueBool)
			{
				// Exact, case-sensitive match against every RscId; an empty collection accepts
				// only <ALL>.
				for (int i=0; i < operatoryRecords.Count; i++)
				{
					if (String.Compare(operatoryRecords[i].RscId, textBox.Text) == 0)
					{
						valueBool = true;
					}
				}
			}

			if (!valueBool)
			{
				textBox.Focus();
				textBox.SelectAll();
			}
			return valueBool;
		}

		public static bool CheckDates(DateTimePicker dtpFrom, DateTimePicker dtpTo)
		{
			bool valueBool = false;

			// Equal values pass; on failure only the From picker is focused.
			if (DateTime.Compare(dtpFrom.Value, dtpTo.Value) <= 0)
			{
				valueBool = true;
			}

			if (!valueBool)
			{
				dtpFrom.Focus();
				dtpFrom.Select();
			}

			return valueBool;
		}
	}
}
