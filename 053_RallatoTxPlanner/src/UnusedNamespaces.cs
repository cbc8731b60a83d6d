// The Treatment Planner's files name these namespaces in using directives but use no type from them; no
// referenced part defines them, so they stay empty here (as 105 and 056 do).
namespace Rallato.ChartingUtils { }
namespace Rallato.Shared.Client_Info { }
namespace Rallato.Shared.Workspace_Info { }
namespace Rallato.Shared.Server { }
namespace Rallato.Shared.Nondb.SendData { }
namespace Rallato.Controls.Common { }
namespace Rallato.Controls.PatientSelection.Dialogs { }
namespace Rallato.Controls.Tx.TxBehaviors { }
namespace Rallato.Controls.Tx.TxBehaviors.CommonSubscribers { }
namespace Rallato.CommonScheduleSearch.Data { }
namespace Rallato.TxPlanner.DTO { }
namespace Rallato.Common.DataCalcs { }
namespace Rallato.Common.Iox { }
namespace Rallato.Common.Util { }
namespace Rallato.Forms.PatientDemographicsEditor.Business_Calls { }
namespace Rallato.InsuranceCarrierList { }
namespace Rallato.POAssist.POReporting { }
namespace Rallato.POAssist.Treatment_Plan.Data_Interaction { }
namespace Rallato.POAssist.WCF { }
namespace Rallato.Server.Service.Interfaces.ERegistration { }
namespace Rallato.Server.Service.Interfaces.TeleTrackLink { }
namespace Brivino.Logging.ErrorHandling { }
namespace Brivino.Logging.ErrorHandling.FormatHandlers { }
namespace Brivino.NKTracer.Trace { }
namespace CriticalDialog { }
namespace FeatureFlipperHelper { }
namespace PORep { }
namespace RallatoTracer { }
namespace RallatoWinForms { }
namespace RestoreCases_Main { }
namespace RptArchitect { }
namespace Rx { }
namespace Selectable_Treatment_Plan_Progress_Control { }
namespace Shared_Fee_Oper_Info_Loc { }
namespace TxPlanner { }
namespace TxPlanner.Backup_and_Restore.BackupCases { }
namespace TxPlannerRemote.Home { }
namespace Rallato.Tx.Foundation { }
// Two aliases name these; nothing reads the aliases, so an empty namespace is all they need.
namespace Rallato.POAssist.EventListener.EventListener { }
namespace Rallato.RxWriter.Rx.Item { }
// 'using static' needs a type; the form calls nothing of it unqualified, so it stays empty.
namespace TxPlanner { internal static class TxData_Main { } }
