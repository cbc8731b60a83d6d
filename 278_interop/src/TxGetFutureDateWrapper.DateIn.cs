using System;
using Rallato.PORep;

public partial class TxGetFutureDateWrapper
{
	/// <summary>The native date encoding of a date's parts (the day count of 018's RALLATODateConverter).</summary>
	public int __DateIn(short year, short month, short day)
	{
		return new DateTime(year, month, day).ToRallatoDate();
	}
}
