/*
 * Byte-sized result codes: Undefined is 0, then Cancel 1, OK 2, SelectOKButton 3.
 */
namespace Rallato.RptArchitect
{
	public enum ECaseOptionReturnValue : byte
	{
		Undefined = 0,
		Cancel,
		OK,
		SelectOKButton
	}

}
