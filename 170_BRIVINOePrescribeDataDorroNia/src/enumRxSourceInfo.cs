/*
 * Numbers each record source from one, so CCR_IMPORT equals five.
 */
namespace BRIVINO.ePrescribe.Data.DorroNia
{
	public enum enumRxSourceInfo
	{
		LOCAL_MANUAL = 1,
		ERX_IMPORT,
		HL7_IMPORT,
		CCD_IMPORT,
		CCR_IMPORT
	}
}
