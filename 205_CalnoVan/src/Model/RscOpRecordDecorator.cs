using Rallato.Persist;
using Rallato.PORep;
using Rallato.PORep.Misc;
using Rallato.Persist.Common;

namespace CalnoVan.Model
{
	/// <summary>
	/// RscOpRecord, overridden to notify changes of rscid property (PropertyChanged is used to in templates to trigger binding updates)
	/// </summary>
	public class RscOpRecordDecorator : RscOpRecord, System.ComponentModel.INotifyPropertyChanged
	{
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		public RscOpRecordDecorator(): base() {}

		/// <summary>
		/// Passes the resource id straight to the base record.
		/// </summary>
		public RscOpRecordDecorator(string rscId)
			: base(rscId) {}

		/// <summary>
		/// The base record calls this hook on property changes; forwarding it to PropertyChanged is
		/// what makes bound templates update.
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
