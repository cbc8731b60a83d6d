namespace Rallato.Common.Mouth
{
	public enum EMouthQuadrant
	{
		None = 0,
		UpperRight = 1,
		UpperLeft = 2,
		LowerLeft = 3,
		LowerRight = 4,
		Invalid = 5,
	}

	public enum EMouthSextant
	{
		None = 0,
		One = 1,
		Two = 2,
		Three = 3,
		Four = 4,
		Five = 5,
		Six = 6,
		Invalid = 7
	}

	public enum EMouthArch
	{
		Maxillary = 0,
		Mandibullary = 1,
	}

	public enum EMouthPosition
	{
		Undefined = 0,
		Anterior = 1,
		Posterior = 2
	}

	/// <summary>
	/// Kept per tooth as one byte in the dentition record; a standard chart starts Permanent.
	/// </summary>
	public enum EDentitionState
	{
		Undefined = 0,
		Permanent = 1,
		Primary = 2,
		PermamentSuperNumerary = 3,
		PrimarySuperNumerary = 4,
	}

	public enum EToothNumberingSystem
	{
		US = 0,
		International = 1,
	}
}
