using System.Collections.ObjectModel;
using System.Windows.Media;

namespace Rallato.PaymentImport.UI
{
	/// <summary>
	/// A collection of brushes
	/// </summary>
	public class BrushCollection : Collection<SolidColorBrush>
	{
	}
}
