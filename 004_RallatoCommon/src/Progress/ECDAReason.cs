/*
 * Reasons stored as a byte holding one letter's character code, so None is 'X', which is 88.
 */
using System;

namespace Rallato.Common.Progress
{
	public enum ECDAReason : byte
	{
		None = (byte) 'X',
		RepairOfPriorService = (byte) 'A',
		TemporaryPlacement = (byte) 'B',
		TMJ_Correction = (byte) 'C',
		ServiceForImplants = ((byte) 'E'),
		LostAppliance = ((byte) 'L'),
		StolenAppliance = ((byte) 'S')
	}
}
