namespace Rallato.Common.Mouth
{
	/// <summary>
	/// Position in the mouth, 1..32 in universal order; Invalid lies above every position.
	/// </summary>
	public enum EToothPosition
	{
		Position1 = 1,
		Position3 = 3,
		Position4 = 4,
		Position5 = 5,
		Position6 = 6,
		Position8 = 8,
		Position11 = 11,
		Position12 = 12,
		Position13 = 13,
		Position14 = 14,
		Position16 = 16,
		Position19 = 19,
		Position20 = 20,
		Position21 = 21,
		Position22 = 22,
		Position24 = 24,
		Position27 = 27,
		Position28 = 28,
		Position29 = 29,
		Position30 = 30,
		Position32 = 32,
		Invalid = 33,
	}
}
