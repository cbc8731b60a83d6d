using Rallato.Common.Mouth;

namespace Rallato.Shared
{
	/// <summary>
	/// Raised by a chart engine with the tooth positions now selected (an empty array for none).
	/// </summary>
	public delegate void SelectionChangedHandler(EToothPosition[] selection);
}
