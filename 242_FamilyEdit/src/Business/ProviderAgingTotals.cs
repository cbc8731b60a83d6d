/*
 * Holds five money totals that start at zero. They are either copied from an aging record or built
 * up from procedure log entries, and only Current grows when entries are added.
 */
using FamilyEdit.Data;

namespace FamilyEdit.Business
{
	public class ProviderAgingTotals
	{
		#region Properties
		public decimal Current { get; private set; }
		public decimal Aging0To30 { get; private set; }
		public decimal Aging31To60 { get; private set; }
		public decimal Aging61To90 { get; private set; }
		public decimal AgingOver90 { get; private set; }
		#endregion

		#region Construction and Destruction
		public ProviderAgingTotals()
			{
			Clear();
			}
		#endregion

		#region public methods
		public void Clear()
			{
			AgingOver90 = Aging61To90 = Aging31To60 = Aging0To30 = Current = decimal.Zero;
			}

		/// <summary>
		/// True only when all five totals are exactly zero.
		/// </summary>
		public bool IsClear()
			{
			if (Current == decimal.Zero
				&& Aging0To30 == decimal.Zero
				&& Aging31To60 == decimal.Zero
				&& Aging61To90 == decimal.Zero
				&& AgingOver90 == decimal.Zero)
				return true;
			return false;
			}

		/// <summary>
		/// The record's four amounts fill Current through Aging61To90 in order, so Aging0to30 lands
		/// in Current and Aging91plus in Aging61To90. AgingOver90 is always set to zero.
		/// </summary>
		public void SetWithAgingRec(IAgingRecordDao agingRecord)
			{
			Current = agingRecord.Aging0to30;
			Aging0To30 = agingRecord.Aging31to60;
			Aging31To60 = agingRecord.Aging61to90;
			Aging61To90 = agingRecord.Aging91plus;
			AgingOver90 = decimal.Zero;
			}

		/// <summary>
		/// Adds Amount to Current and never to an aging bucket. History entries, and chart statuses
		/// other than financial and completed, leave every total unchanged.
		/// </summary>
		public void AddProcedure(IProcLogRecFamEdit Procedure)
			{

			if (Procedure.History == false)
				{
				switch (Procedure.ChartStatus)
					{
					case Rallato.Common.Progress.EChartStatus.Financial:
						// Among ledger (financial) items, only provider adjustments and payments tied
						// to a patient (Pay_Adj_PatientID not 0) count; other classes are ignored.
						if (Procedure.ProcLogClass == Rallato.Common.Progress.EProcLogClass.Adjustment)
							Current = Current + Procedure.Amount;
						else if (Procedure.ProcLogClass == Rallato.Common.Progress.EProcLogClass.Payment && Procedure.Pay_Adj_PatientID != 0)
							Current = Current + Procedure.Amount;
						break;
					// Completed procedures are added whatever their procedure log class.
					case Rallato.Common.Progress.EChartStatus.Completed:
						Current = Current + Procedure.Amount;
						break;
					default:
						break;
					}
				}
			}
		#endregion
		}
	}
