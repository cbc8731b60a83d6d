namespace Rallato.Common.Patient
{
	public enum EContactType
	{
		Phone = 0,
		Mobile = 1,
		Work = 2,
		Fax = 3,
		Other = 4
	}
}
