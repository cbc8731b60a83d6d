/*
 * Supplies two sort orderings for the questionnaire manager's object list view. One orders row
 * groups by their keys read as EPatientGroupKeys. The other orders rows within a group by the
 * sorted column's displayed text or by response date. The row comparer reads each item's RowObject
 * as a QPatientResponses, so it fits only lists bound to those objects. The column and sort
 * direction are fixed when the row comparer is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Windows.Forms;


using Rallato.SettingsEngine;

namespace Rallato.Questionnaire
{
	/// <summary>
	/// QManagerForm
	/// </summary>
	public partial class QManagerForm : Form, ISettingEngineAware
	{
		private static int cachedKey = 0;
		private static Dictionary<byte, string> _CategoryList = new Dictionary<byte, string>();

		internal class GroupComparer : IComparer<Rallato.Controls.Welvavel.OLVGroup>
		{
			public GroupComparer()
			{
			}

			#region IComparer<OLVGroup> Members

			public int Compare(Rallato.Controls.Welvavel.OLVGroup x, Rallato.Controls.Welvavel.OLVGroup y)
			{
				int retVal = 0;

				// Keys are compared after casting to EPatientGroupKeys, so groups follow the
				// enum's numeric order rather than their header text; equal keys leave retVal at
				// 0.
				if (((EPatientGroupKeys)x.Key) < ((EPatientGroupKeys)y.Key))
				{
					retVal = -1;
				}
				else if (((EPatientGroupKeys)x.Key) > ((EPatientGroupKeys)y.Key))
				{
					retVal = 1;
				}

				return retVal;
			}

			#endregion IComparer<OLVGroup> Members

		}

		internal class GroupColumnComparer : IComparer<Rallato.Controls.Welvavel.OLVListItem>
		{
			private readonly Rallato.Controls.Welvavel.OLVColumn _Column;
			private readonly SortOrder _SortOrder;

			public GroupColumnComparer(Rallato.Controls.Welvavel.OLVColumn column, SortOrder sortOrder)
			{
				this._Column = column;
				this._SortOrder = sortOrder;
			}

			#region IComparer<OLVListItem> Members

			public int Compare(Rallato.Controls.Welvavel.OLVListItem x, Rallato.Controls.Welvavel.OLVListItem y)
			{
				int compared;
				Rallato.PORep.Questionaire.QPatientResponses responseX = (Rallato.PORep.Questionaire.QPatientResponses)x.RowObject;
				Rallato.PORep.Questionaire.QPatientResponses responseY = (Rallato.PORep.Questionaire.QPatientResponses)y.RowObject;

				// The comparison is chosen by the column's AspectName, and _Column.Index must
				// address the same sub-item in both rows.
				switch (_Column.AspectName)
				{
					case "FormName":
						compared = string.Compare(x.SubItems[_Column.Index].Text, y.SubItems[_Column.Index].Text);
						break;

					case "Expiration":
					case "UpdatePatientInformation":
					case "PatSignatureId":
					case "CategoryId":
					case "ResponseSetProviderId":
						// These columns compare their displayed text, so values sort as strings
						// (for example "10" before "9"). When two rows have equal text, the form
						// name decides, so their order is predictable.
						compared = string.Compare(x.SubItems[_Column.Index].Text, y.SubItems[_Column.Index].Text);
						if (compared == 0)
						{
							compared = string.Compare(responseX.FormName, responseY.FormName);
						}
						break;

					case "ResponseDate":
						// Dates are compared as DateTime values, not as text, so the order is
						// chronological whatever the display format.
						compared = DateTime.Compare(responseX.ResponseDate, responseY.ResponseDate);
						if (compared == 0)
						{
							compared = string.Compare(responseX.FormName, responseY.FormName);
						}
						break;

					default:
						// Any aspect name not listed above throws, so a new sortable column needs
						// its own case here.
						throw new System.Exception( "This column is not setup for sorting" );
				}

				// Descending order negates the ascending result, so the form-name tie-break is
				// reversed as well.
				if (this._SortOrder == SortOrder.Descending)
				{
					compared = (0 - compared);
				}

				return compared;
			}

			#endregion IComparer<OLVListItem> Members
		}
	}
}
