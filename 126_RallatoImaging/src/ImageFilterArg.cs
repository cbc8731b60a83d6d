/*
 * Holds a private cancel flag for image filters, initially false.
 */
namespace Rallato.Imaging
{
	public class ImageFilterArg
	{
		private bool _cancelFilter = false;

		public ImageFilterArg()
		{
		}
		private bool CancelFilter { get { return _cancelFilter;} set {_cancelFilter = value;}}
	}
}
