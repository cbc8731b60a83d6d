/*
 * Declares the named color and tone adjustments and the callback signature used to report image
 * filter progress.
 */
namespace Rallato.Imaging
{
	public enum EAdjustColorValue
	{
		/// <summary>
		/// As the first member, this is the enum's default value, zero.
		/// </summary>
		Undefined,

		Saturate,
		Desaturate,
		MoreBlue,
		MoreRed,
		MoreGreen,
		MoreYellow,
		MoreCyan,
		MoreMagenta,
		IncreaseContrast,
		DecreaseContrast,
		MakeDarker,
		MakeLighter,
	}

	public delegate void ImageFilterProgressUpdate(ImageFilterArg ifa);
}
