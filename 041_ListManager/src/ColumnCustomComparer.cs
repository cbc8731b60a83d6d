/*
 * Sorts rows whose RowObject is PatientData by the typed value behind the sorted column, so
 * numbers, money and dates sort by value instead of by displayed text. The constructor copies the
 * column's aspect name and index. Compare then picks a typed helper by aspect name, and every
 * helper applies the sort direction itself. Any other aspect name falls back to ordinal
 * case-insensitive comparison of the subitem text.
 */
using System;
using System.Windows.Forms;
using Rallato.Controls.Welvavel;

namespace ListManager
{
    /// <summary>
    /// This class implements IComparer interface for sorting items in list manager columns.
    /// </summary>

    internal class ColumnCustomComparer : System.Collections.IComparer
    {
        /// <summary>
        /// Only Descending reverses results; any other value, including None, sorts ascending.
        /// </summary>
        private readonly SortOrder sortOrder;
        /// <summary>
        /// Chooses the typed comparison in Compare; it must match a case label exactly, since the
        /// match is case-sensitive.
        /// </summary>
        private readonly string columnAspectName;
        /// <summary>
        /// Used only by the text fallback to pick the subitem.
        /// </summary>
        private readonly int columnIndex;
        public ColumnCustomComparer(OLVColumn column, SortOrder order)
        {
            sortOrder = order;
            columnAspectName = column.AspectName;
            columnIndex = column.Index;
        }
        public int Compare(object x, object y)
        {
            // Both arguments are cast to OLVListItem, so any other object type throws
            // InvalidCastException.
            return Compare((OLVListItem)x, (OLVListItem)y);
        }

        public int Compare(OLVListItem x, OLVListItem y)
        {
            // Each row's RowObject must be PatientData or the cast throws, whichever column is
            // being sorted.
            PatientData data1 = (PatientData)x.RowObject;
            PatientData data2 = (PatientData)y.RowObject;

            // Sort according to column aspect name
            switch (columnAspectName)
            {
                case "Billing_Type":
                    // Integer fields go through CompareNumberValue.
                    return CompareNumberValue(data1.Billing_Type, data2.Billing_Type);
                case "PMTP_RemPayments":
                    return CompareNumberValue(data1.PMTP_RemPayments, data2.PMTP_RemPayments);
                case "PMTP_MissedPayments":
                    return CompareNumberValue(data1.PMTP_MissedPayments, data2.PMTP_MissedPayments);
                case "PMTP_FinCharge":
                    // Money fields compare as decimals. With Balance 100.50 against 20, ascending
                    // puts 20 first, while text order would put "100.50" first because '1' sorts
                    // before '2'.
                    return CompareDecimalValue(data1.PMTP_FinCharge, data2.PMTP_FinCharge);
                case "PMTP_LateCharge":
                    return CompareDecimalValue(data1.PMTP_LateCharge, data2.PMTP_LateCharge);
                case "Aging_0":
                    return CompareDecimalValue(data1.Aging_0, data2.Aging_0);
                case "Aging_30":
                    return CompareDecimalValue(data1.Aging_30, data2.Aging_30);
                case "Aging_60":
                    return CompareDecimalValue(data1.Aging_60, data2.Aging_60);
                case "Aging_90":
                    return CompareDecimalValue(data1.Aging_90, data2.Aging_90);
                case "Balance":
                    return CompareDecimalValue(data1.Balance, data2.Balance);
                case "LastPayAmt":
                    return CompareDecimalValue(data1.LastPayAmt, data2.LastPayAmt);
                case "PP_Total":
                    return CompareDecimalValue(data1.PP_Total, data2.PP_Total);
                case "PP_Balance":
                    return CompareDecimalValue(data1.PP_Balance, data2.PP_Balance);
                case "PP_Payment":
                    return CompareDecimalValue(data1.PP_Payment, data2.PP_Payment);
                case "PIns_RemBenf":
                    return CompareDecimalValue(data1.PIns_RemBenf, data2.PIns_RemBenf);
                case "SIns_RemBenf":
                    return CompareDecimalValue(data1.SIns_RemBenf, data2.SIns_RemBenf);
                case "PMTP_Balance":
                    return CompareDecimalValue(data1.PMTP_Balance, data2.PMTP_Balance);
                case "PMTP_PaymentAmount":
                    return CompareDecimalValue(data1.PMTP_PaymentAmount, data2.PMTP_PaymentAmount);
                case "PMTP_BalanceRemaining":
                    return CompareDecimalValue(data1.PMTP_BalanceRemaining, data2.PMTP_BalanceRemaining);
                case "PMTP_AmountPastDue":
                    return CompareDecimalValue(data1.PMTP_AmountPastDue, data2.PMTP_AmountPastDue);
                case "PMTP_AmountDue":
                    return CompareDecimalValue(data1.PMTP_AmountDue, data2.PMTP_AmountDue);
                case "PatReferral":
                    // Date fields compare as DateTime values, so full date and time take part and
                    // not the displayed format.
                    return CompareDateValue(data1.PatReferral, data2.PatReferral);
                case "FirstVisit":
                    return CompareDateValue(data1.FirstVisit, data2.FirstVisit);
                case "BirthDate":
                    return CompareDateValue(data1.BirthDate, data2.BirthDate);
                case "LastVisit":
                    return CompareDateValue(data1.LastVisit, data2.LastVisit);
                case "LastPayDate":
                    return CompareDateValue(data1.LastPayDate, data2.LastPayDate);
                case "PP_Payment_Date":
                    return CompareDateValue(data1.PP_Payment_Date, data2.PP_Payment_Date);
                case "RefTo_Date":
                    return CompareDateValue(data1.RefTo_Date, data2.RefTo_Date);
                case "LastRef":
                    return CompareDateValue(data1.LastRef, data2.LastRef);
                case "Appt_Date":
                    return CompareDateValue(data1.Appt_Date, data2.Appt_Date);
                case "CC_DueDate":
                    return CompareDateValue(data1.CC_DueDate, data2.CC_DueDate);
                case "CC_PriorWorkDate":
                    return CompareDateValue(data1.CC_PriorWorkDate, data2.CC_PriorWorkDate);
                case "CC_ApptDate":
                    return CompareDateValue(data1.CC_ApptDate, data2.CC_ApptDate);
                case "LastMissedApptDate":
                    return CompareDateValue(data1.LastMissedApptDate, data2.LastMissedApptDate);
                case "PMTP_Date":
                    return CompareDateValue(data1.PMTP_Date, data2.PMTP_Date);
                case "PMTP_NextPmtDue":
                    return CompareDateValue(data1.PMTP_NextPmtDue, data2.PMTP_NextPmtDue);
                case "LastStmtDate":
                    return CompareDateValue(data1.LastStmtDate, data2.LastStmtDate);
                case "Appt_Time":
                    // Time columns also hold DateTime values and use the same comparison as dates.
                    return CompareTimeValue(data1.Appt_Time, data2.Appt_Time);
                case "CC_ApptTime":
                    return CompareTimeValue(data1.CC_ApptTime, data2.CC_ApptTime);

                default:
                    // An index of -1 leaves no subitem to read, so every pair compares equal and
                    // the order is left to the sorting routine.
                    if (columnIndex == -1)
                    {
                        return 0;
                    }
                    // The text fallback matches ColumnComparer: ordinal, case-insensitive, with
                    // the sign flipped for descending.
                    int ret = string.Compare(x.SubItems[columnIndex].Text, y.SubItems[columnIndex].Text, System.StringComparison.OrdinalIgnoreCase);
                    if (sortOrder == SortOrder.Descending)
                    {
                        ret = 0 - ret;
                    }
                    return ret;
            }
        }

		private int CompareDateValue (DateTime patColumnDate1, DateTime patColumnDate2)
		{
            // Descending is handled by swapping the arguments rather than negating, which gives
            // the same reversed order.
            if (sortOrder == SortOrder.Descending)
            {
                return DateTime.Compare(patColumnDate2, patColumnDate1);
            }

			// Else
			return DateTime.Compare(patColumnDate1, patColumnDate2);
		}

		private int CompareTimeValue (DateTime patColumnDate1, DateTime patColumnDate2)
		{
			// Simply delegates to CompareDateValue, so both the date and the time of day count.
			return CompareDateValue(patColumnDate1, patColumnDate2);
		}

		private int CompareDecimalValue (decimal d1, decimal d2)
		{
			// decimal.Compare returns -1, 0 or 1, so negating for descending just flips the sign:
			// 5.00 against 2.50 gives 1 ascending and -1 descending.
			int retVal = decimal.Compare(d1, d2);

			if (sortOrder == SortOrder.Descending)
			{
				retVal = 0 - retVal;
			}

			return retVal;
		}

		private int CompareNumberValue (int d1, int d2)
		{
			// int.CompareTo gives the sign of the difference without subtracting, so large values
			// of opposite sign cannot overflow.
			int retVal = d1.CompareTo(d2);

			if (sortOrder == SortOrder.Descending)
			{
				retVal = 0 - retVal;
			}

			return retVal;
		}
    }
}
