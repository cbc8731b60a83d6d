using Rallato.PORep;

namespace CalnoVan.Model
{
	/// <summary>
	/// Def2Record (continuing care views), overridden to notify property changes for the grid
	/// </summary>
	public class Def2RecordDecorator : Def2Record, System.ComponentModel.INotifyPropertyChanged
	{
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		public Def2RecordDecorator() : base() { }

		public Def2RecordDecorator(short defId)
			: base(defId) { }

		protected override void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
