/*
 * Plain mutable holder for the online payment settings screen: import and posting flags, the
 * payment types offered, the chosen payment definition type id and the per-machine notification
 * choice.
 */
using Brivino.Pos.Entities;
using System.Collections.Generic;
namespace Rallato.PaymentImport.ImportSettings
{
	public class OnlinePaymentSettingsModel
	{
		public bool AutomaticallyImportOnlinePayments { get; set; }
		public bool ApplyToPaymentAgreement { get; set; }
		public List<IPaymentType> PaymentTypes { get; set; }
		public byte SelectedPaymentDefinitionTypeId { get; set; }
		public bool AsPostedDate { get; set; }
		public bool ShowEtransWarningMessage { get; set; }
		public bool DisplayOnlinePaymentsNotificationOnThisMachine { get; set; }
	}
}
