namespace Rallato.Common.Mouth
{
	/// <summary>
	/// How the chart paints a procedure on a tooth (PaintId of the procedure code).
	/// </summary>
	public enum EPaintType : short
	{
	}
}
