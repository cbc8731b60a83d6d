using Rallato.PORep.Practice;

namespace CalnoVan.Model
{
	/// <summary>
	/// ProviderRecord, overridden to notify property changes (the provider and staff grids bind to them)
	/// </summary>
	public class ProviderRecordDecorator : ProviderRecord, System.ComponentModel.INotifyPropertyChanged
	{
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		public ProviderRecordDecorator() : base() { }

		public ProviderRecordDecorator(string providerId)
			: base(providerId) { }

		protected override void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
