// Files of this part name these namespaces in using directives; no part defines them, so they stay
// empty here (as 041 and 161 do). Types the files use from them are written where they belong.
namespace Rallato.Common.Services.PelneroActivityServices { }
namespace Rallato.Common.Services.WorkflowServices { }
namespace Rallato.Common.FeatureFlag { }
namespace Rallato.Common.Logging { }
namespace Rallato.Document.CommonUtils.Pdf { }
namespace Rallato.Document.CommonUtils.AccountingInterface { }
namespace Rallato.Document.Viewer.CommonUI { }
namespace Rallato.Document.Viewer.DocumentControls.ToolBars { }
namespace Rallato.Document.Viewer.DocumentControls.DocumentImageManipulation { }
namespace Rallato.Shared.Nondb.LogSupport { }
namespace Rallato.Shared.Security { }
namespace Rallato.Shared.StartupInfo { }
namespace Rallato.Tracer.Service { }
namespace Rallato.POAssist.Billing.ThirdPartyPayments.ClaimsProcessing { }
namespace Rallato.POAssist.Billing.HipaaMessaging { }
namespace Rallato.POAssist.PaymentServices { }
namespace Rallato.POAssist.Postcard { }
namespace Rallato.POAssist.Emdeon { }
namespace Emdeon { }
namespace Rx { }
namespace FeatuerFlipperHelper.Features { }
namespace Pelnero.Common.Interfaces { }
namespace Brivino.Logging.Util { }
namespace DocumentExchange.Common.Perio { }
namespace DocumentCenter.Controls { }
namespace DocumentCenter.Reconcile { }
