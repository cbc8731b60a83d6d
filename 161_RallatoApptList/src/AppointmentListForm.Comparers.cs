/*
 * Orders appointment list rows and groups by appointment time text or by date and then time. Each
 * comparer keeps the sort order it was built with for its whole life. Each one splits time strings
 * on colons and spaces into components and hands both arrays, with the sort order, to the form's
 * shared ComputeTimeSortResult. The date comparer consults the times only when the two dates are
 * equal.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using Rallato.ApptList.Controls;
using Rallato.Common;
using Rallato.Common.Appointment;
using Rallato.Controls;
using Rallato.Controls.Welvavel;
using Rallato.POAssist;
using Rallato.POAssist.Appointments;
using Rallato.SettingsEngine;
using Rallato.Shared.Forms;

namespace Rallato.ApptList
{
    public partial class AppointmentListForm : Form,ISettingEngineAware
    {
        #region Comparers
        public class TimeStringGroupComparer : IComparer<OLVGroup>
        {
            /// <summary>
            /// Fixed at construction, so changing the sort direction means building a new comparer.
            /// </summary>
            private SortOrder _sortOrder;

            public TimeStringGroupComparer(SortOrder sortOrder)
            {
                this._sortOrder = sortOrder;
            }
            
            #region IComparer<OLVGroup> Members

            public int Compare(OLVGroup x, OLVGroup y)
            {
                // The group key's string form is treated as a time string, so groups sort by their
                // time text rather than by key identity.
                string aptTime1 = x.Key.ToString();
                string aptTime2 = y.Key.ToString();
                // Splitting on colon and space turns "9:05 AM" into "9", "05" and "AM";
                // RemoveEmptyEntries drops the empty pieces that repeated separators such as a
                // double space would otherwise leave.
                char[] charsToSplit = { ':', ' ' };
                string[] aptTime1Components = aptTime1.Split(charsToSplit,StringSplitOptions.RemoveEmptyEntries);
                string[] aptTime2Components = aptTime2.Split(charsToSplit,StringSplitOptions.RemoveEmptyEntries);

                return ComputeTimeSortResult(aptTime1Components, aptTime2Components,this._sortOrder);
            }
            #endregion
        }
        public class TimeStringComparer : IComparer<OLVListItem>
        {
            private OLVColumn _column;
            private SortOrder _sortOrder;

            public TimeStringComparer(OLVColumn column, SortOrder sortOrder)
            {
                this._column = column;
                this._sortOrder = sortOrder;
            }

            #region IComparer<OLVListItem> Members

            public int Compare(OLVListItem x, OLVListItem y)
            {
                // A row whose RowObject is not an IApptListViewRecord makes this cast throw
                // InvalidCastException, so every row in the list must carry such a record.
                IApptListViewRecord aptRecord1 = (IApptListViewRecord)x.RowObject;
                IApptListViewRecord aptRecord2 = (IApptListViewRecord)y.RowObject;
                string aptTime1 = aptRecord1.GetTime;
                string aptTime2 = aptRecord2.GetTime;
                char[] charsToSplit = { ':', ' ' };
                string[] aptTime1Components = aptTime1.Split(charsToSplit, StringSplitOptions.RemoveEmptyEntries);
                string[] aptTime2Components = aptTime2.Split(charsToSplit, StringSplitOptions.RemoveEmptyEntries);

                return ComputeTimeSortResult(aptTime1Components, aptTime2Components, this._sortOrder);
            }

            #endregion
        }
        public class DateStringComparer : IComparer<OLVListItem>
        {
            private OLVColumn _column;
            private SortOrder _sortOrder;

            public DateStringComparer(OLVColumn column, SortOrder sortOrder)
            {
                this._column = column;
                this._sortOrder = sortOrder;
            }

            #region IComparer<OLVListItem> Members

            public int Compare(OLVListItem x, OLVListItem y)
            {
                // Stays 0 only when the date comparison and the time comparison both report
                // equality.
                int rtnInt = 0;

                IApptListViewRecord aptRecord1 = (IApptListViewRecord)x.RowObject;
                IApptListViewRecord aptRecord2 = (IApptListViewRecord)y.RowObject;
                DateTime apptDate1 = aptRecord1.GetApptDate;
                DateTime apptDate2 = aptRecord2.GetApptDate;

                // Times are compared only when both dates are equal; otherwise the dates decide.
                if (apptDate1.CompareTo(apptDate2) == 0)
                {
                    char[] charsToSplit = { ':', ' ' };
                    string[] aptTime1Components = aptRecord1.GetTime.Split(charsToSplit, StringSplitOptions.RemoveEmptyEntries);
                    string[] aptTime2Components = aptRecord2.GetTime.Split(charsToSplit, StringSplitOptions.RemoveEmptyEntries);

                    // The time arrays and the sort order go to ComputeTimeSortResult, and its
                    // result is then negated here when the order is descending.
                    rtnInt = ComputeTimeSortResult(aptTime1Components, aptTime2Components, this._sortOrder);
                    if (this._sortOrder == SortOrder.Descending)
                    {
                        rtnInt *= (-1);
                    }
                }
                else
                {
                    // DateTime.CompareTo compares tick counts, so an earlier date gives a negative
                    // value; for example, 3 March against 5 March is negative and becomes positive
                    // when descending, putting the later date first.
                    rtnInt = apptDate1.CompareTo(apptDate2);
                    if (this._sortOrder == SortOrder.Descending)
                    {
                        rtnInt *= (-1);
                    }
                }
                return rtnInt;
            }

            #endregion
        }
        #endregion
    }
}
