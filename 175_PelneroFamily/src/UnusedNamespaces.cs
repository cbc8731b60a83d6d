// Files of this part name these namespaces in using directives but use no type from them; no part
// defines them, so they stay empty here (as 232 does for Rallato.Common.Shared).
namespace Pelnero.Billing.Adjustments.API { }
namespace Pelnero.Family.Data.DataSource { }
namespace Rallato.Config.OptionEnums { }
namespace Rallato.DataServices.Finance { }
namespace Rallato.POAssist.QueryCriteria { }
