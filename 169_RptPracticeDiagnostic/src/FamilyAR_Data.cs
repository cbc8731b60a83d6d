/*
 * Ages one family's balance into four buckets (current, 31–60, 61–90 and over 90 days), counted
 * back from the date given at construction. Charges go into buckets by date, while negative
 * amounts collect in TotalCredit, and adjustments are gathered separately by the same ages.
 * ApplyOffsettingaToActual folds the adjustments in and clears negative buckets.
 * CalculateTotalBalance then spends the credit on the oldest buckets first and sets
 * ActualTotalBalance.
 */
using System;

namespace RptPracticeDiagnostic;

internal class FamilyAR_Data
{
	public decimal TotalCredit;

	private DateTime m_currentDate;

	public decimal ActualTotalBalance;

	public decimal ActualARCurrent;

	public decimal ActualAROver90;

	public decimal ActualAR6190;

	public decimal ActualAR3160;

	private decimal[] OffsettingAdjustments = new decimal[5];

	public FamilyAR_Data(DateTime currentDate)
	{
		m_currentDate = currentDate;
		TotalCredit = 0m;
		ActualTotalBalance = 0m;
		ActualARCurrent = 0m;
		ActualAROver90 = 0m;
		ActualAR6190 = 0m;
		ActualAR3160 = 0m;
	}

	/// <summary>
	/// A negative amount counts as credit whatever its date. A positive one is aged by inclusive
	/// cut-offs, so a charge exactly 30 days old is current and one 45 days old goes to 31–60.
	/// </summary>
	public void AddProduction(decimal money, DateTime date)
	{
		if (money < 0m)
		{
			TotalCredit += money;
		}
		else if (date >= m_currentDate.AddDays(-30.0))
		{
			ActualARCurrent += money;
		}
		else if (date >= m_currentDate.AddDays(-60.0))
		{
			ActualAR3160 += money;
		}
		else if (date >= m_currentDate.AddDays(-90.0))
		{
			ActualAR6190 += money;
		}
		else
		{
			ActualAROver90 += money;
		}
	}

	public void AddToOffsettingAdjustments(decimal money, DateTime date)
	{
		if (date >= m_currentDate.AddDays(-30.0))
		{
			OffsettingAdjustments[0] += money;
		}
		else if (date >= m_currentDate.AddDays(-60.0))
		{
			OffsettingAdjustments[1] += money;
		}
		else if (date >= m_currentDate.AddDays(-90.0))
		{
			OffsettingAdjustments[2] += money;
		}
		else
		{
			OffsettingAdjustments[3] += money;
		}
	}

	/// <summary>
	/// The adjustment totals are added but never cleared, so a second call adds them again. A
	/// negative bucket passes its amount to the next older bucket, and whatever is still negative
	/// beyond over-90 walks back toward current. Example: current -50, 31–60 20 and over-90 10 end
	/// with every bucket at 0 except current at -20, which keeps the total.
	/// </summary>
	public void ApplyOffsettingaToActual()
	{
		ActualARCurrent += OffsettingAdjustments[0];
		ActualAR3160 += OffsettingAdjustments[1];
		ActualAR6190 += OffsettingAdjustments[2];
		ActualAROver90 += OffsettingAdjustments[3];
		decimal num = 0m;
		if (ActualARCurrent < 0m)
		{
			ActualAR3160 += ActualARCurrent;
			ActualARCurrent = 0m;
		}
		if (ActualAR3160 < 0m)
		{
			ActualAR6190 += ActualAR3160;
			ActualAR3160 = 0m;
		}
		if (ActualAR6190 < 0m)
		{
			ActualAROver90 += ActualAR6190;
			ActualAR6190 = 0m;
		}
		if (ActualAROver90 < 0m)
		{
			num += ActualAROver90;
			ActualAROver90 = 0m;
		}
		if (num < 0m)
		{
			ActualAR6190 += num;
			num = 0m;
			if (ActualAR6190 < 0m)
			{
				num = ActualAR6190;
				ActualAR6190 = 0m;
			}
		}
		if (num < 0m)
		{
			ActualAR3160 += num;
			num = 0m;
			if (ActualAR3160 < 0m)
			{
				num = ActualAR3160;
				ActualAR3160 = 0m;
			}
		}
		if (num < 0m)
		{
			ActualARCurrent += num;
		}
	}

	/// <summary>
	/// Example: over-90 30, 61–90 50 and credit -60 leave over-90 at 0, 61–90 at 20, credit at 0
	/// and a total of 20. A credit larger than all buckets combined zeroes them, and the remainder
	/// stays in the total.
	/// </summary>
	public void CalculateTotalBalance()
	{
		if (ActualAROver90 + TotalCredit <= 0m)
		{
			TotalCredit += ActualAROver90;
			ActualAROver90 = 0m;
			if (ActualAR6190 + TotalCredit <= 0m)
			{
				TotalCredit += ActualAR6190;
				ActualAR6190 = 0m;
				if (ActualAR3160 + TotalCredit <= 0m)
				{
					TotalCredit += ActualAR3160;
					ActualAR3160 = 0m;
					if (ActualARCurrent + TotalCredit <= 0m)
					{
						TotalCredit += ActualARCurrent;
						ActualARCurrent = 0m;
					}
					else
					{
						ActualARCurrent += TotalCredit;
						TotalCredit = 0m;
					}
				}
				else
				{
					ActualAR3160 += TotalCredit;
					TotalCredit = 0m;
				}
			}
			else
			{
				ActualAR6190 += TotalCredit;
				TotalCredit = 0m;
			}
		}
		else
		{
			ActualAROver90 += TotalCredit;
			TotalCredit = 0m;
		}
		ActualTotalBalance = TotalCredit + ActualARCurrent + ActualAROver90 + ActualAR6190 + ActualAR3160;
	}
}
