namespace Rallato.Common.Mouth
{
	/// <summary>
	/// Stored tooth number (fits a byte). Permanent teeth 1..32 share their values with
	/// EToothPosition; primaries A..T follow, then the 32 permanent supernumeraries, the 20
	/// primary supernumeraries and the international supernumerary codes. Mouth (0) means no tooth.
	/// </summary>
	public enum ERallatoToothNumber
	{
		Mouth = 0,

		Position1 = 1,
		UpperRightSecondMolar = 2,
		UpperRightThirdMolar = 3,
		UpperRightFourthMolar = 4,
		UpperRightCuspidBicuspid = 5,
		UpperRightFirstBicuspid = 6,
		UpperRightSecondBicuspid = 7,
		UpperRightThirdBicuspid = 8,
		UpperLeftFirstMolar = 9,
		UpperLeftSecondMolar = 10,
		UpperLeftThirdMolar = 11,
		UpperLeftFourthMolar = 12,
		UpperLeftCuspidBicuspid = 13,
		UpperLeftFirstBicuspid = 14,
		UpperLeftSecondBicuspid = 15,
		UpperLeftThirdBicuspid = 16,
		LowerLeftFirstMolar = 17,
		LowerLeftSecondMolar = 18,
		LowerLeftThirdMolar = 19,
		LowerLeftFourthMolar = 20,
		LowerLeftCuspidBicuspid = 21,
		LowerLeftFirstBicuspid = 22,
		LowerLeftSecondBicuspid = 23,
		LowerLeftThirdBicuspid = 24,
		LowerRightFirstMolar = 25,
		LowerRightSecondMolar = 26,
		LowerRightThirdMolar = 27,
		LowerRightFourthMolar = 28,
		LowerRightCuspidBicuspid = 29,
		LowerRightFirstBicuspid = 30,
		LowerRightSecondBicuspid = 31,
		LowerRightThirdBicuspid = 32,

		PrimaryA = 33,
		PrimaryJ = 42,
		PrimaryK = 43,
		PrimaryT = 52,
		Primary_B = 34,
		Primary_C = 35,
		Primary_D = 36,
		Primary_E = 37,
		Primary_F = 38,
		Primary_G = 39,
		Primary_H = 40,
		Primary_I = 41,

		SuperNumeraryPMQ1Pos1 = 53,

		SuperNumeraryPQ1PositionA = 85,
		SuperNumeraryPQ1PositionJ = 94,
		SuperNumeraryPQ1PositionK = 95,
		SuperNumeraryPQ1PositionT = 104,
		MaxRightLateral = 86,
		MaxRightCuspid = 87,
		MaxRightCuspidBicuspid = 88,
		MaxRightFirstBicuspid = 89,
		MaxLeftCentralSim = 90,
		MaxLeftLateral = 91,
		MaxLeftCuspid = 92,
		MaxLeftCuspidBicuspid = 93,
		MandLeftLateral = 96,
		MandLeftCuspid = 97,
		MandLeftCuspidBicuspid = 98,
		MandLeftFirstBicuspid = 99,
		MandRightCentralSim = 100,
		MandRightLateral = 101,
		MandRightCuspid = 102,
		MandRightCuspidBicuspid = 103,

		SuperNumeraryInternational = 105,
		SuperNumeraryInternationalQ1 = 106,
		SuperNumeraryInternationalQ2 = 107,
		SuperNumeraryInternationalQ3 = 108,
		SuperNumeraryInternationalQ4 = 109
	}
}
