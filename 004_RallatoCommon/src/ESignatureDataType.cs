namespace Rallato.Common
{
	#region enums
	/// <summary>
	/// Undefined is 0, so default-initialized data is not read as strokes or bitmap.
	/// </summary>
	public enum ESignatureDataType : int
	{
		Undefined = 0,
		InkStrokes = 1,
		Bitmap = 2,
		// Kinds of the payment signatures (240): SVG, or kept by external storage.
		Svg = 3,
		Storage = 4,
	}
	#endregion
}
