/*
 * Exposes the purge interval unit and count taken from PurgeExportedFilesData as bindable
 * properties, raising a change notification on every set. Result holds the dialog outcome.
 */
namespace Rallato.Office.API.Managers
{
	using System.Xml.Serialization;
	using Rallato.Common.PartnerComponents;
	using Rallato.Common.RecurringTasks;
	using Brivino.Gui.Mvvm;
	using System.Windows.Forms;

	public class PurgeClaimAttachmentViewModel : BaseViewModel 
	{
		/// <summary>
		/// The starting values are copied from the data. Nothing here writes the edits back into
		/// that object.
		/// </summary>
		public PurgeClaimAttachmentViewModel(IInvoker invoker, PurgeExportedFilesData data) : base(invoker)
		{
			IntervalType = data.PurgeExportFilter;
			Interval = data.PurgeExportNumeric;
		}

		public DialogResult Result { get; set; }

		private ExportFilter internvalType = ExportFilter.Months;
		public ExportFilter IntervalType
		{
			get
			{
				return internvalType;
			}
			set
			{
				internvalType = value;
				NotifyPropertyChanged("IntervalType");
			}
		}

		private int intervalValue = 1;
		public int Interval
		{
			get
			{
				return intervalValue;
			}
			set
			{
				intervalValue = value;
				NotifyPropertyChanged("Interval");
			}
		}

	}
}
