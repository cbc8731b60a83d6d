// Dlm names these namespaces in using directives but uses no type from them; no part defines them,
// so they stay empty here (as 174 and 194 do).
namespace Rallato.Shared.Forms.Database { }
namespace Rallato.Shared.Forms.Controls { }
namespace Rallato.Shared.Forms.Reports { }
namespace Rallato.Shared.Db { }
namespace Rallato.Shared.Legacy.Db { }
namespace Rallato.Fee_Manager.Eob { }
namespace Rallato.Data.DataObject.SimpleProviders { }
namespace Rallato.Data.QuickReport { }
namespace eDentalBilling.Controllers { }
namespace Splash.Database { }
namespace Rallato.Patchworks.Shared.Nondb.Classes.BroadcastLeaveApptChanges { }
namespace Rallato.Shared.Nondb.Classes.BroadcastNewApptData { }
