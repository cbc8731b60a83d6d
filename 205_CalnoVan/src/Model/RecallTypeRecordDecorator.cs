/*
 * Wraps a recall type record so that property changes from the base class reach data-binding
 * listeners, and turns its integer Color into a brush for drawing cell text.
 */
using Rallato.Persist;
using Rallato.PORep;
using Rallato.Persist.Common;

namespace CalnoVan.Model
{
	/// <summary>
	/// RecallTypeRecord, overridden to notify changes of color property (used to map TextColor)
	/// </summary>
	public class RecallTypeRecordDecorator : RecallTypeRecord, System.ComponentModel.INotifyPropertyChanged
	{
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		public RecallTypeRecordDecorator() : base() { }

		public RecallTypeRecordDecorator(short recallId, int patId, IConnection  con = null)
			: base(recallId, patId, con)
		{}

		public RecallTypeRecordDecorator(IConnection con, short recallId, int patId)
			: base(recallId, patId, con)
		{}

		/// <summary>
		/// Hack to color cell text
		/// </summary>
		public System.Windows.Media.Brush TextColor
		{
			get
			{
				int color = this.Color;
				// The low byte of Color is red, the next byte green and the third blue; alpha is
				// always 255. For example, 0x00FF8000 gives red 0x00, green 0x80 and blue 0xFF.
				// Each read builds a new brush.
				return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, (byte)color, (byte)(color >> 8), (byte)(color >> 16)));
			}
		}

		/// <summary>
		/// Base-class change notices arrive here and are passed to PropertyChanged, but only when
		/// something has subscribed.
		/// </summary>
		protected override void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
