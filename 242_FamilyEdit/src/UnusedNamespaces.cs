// Files of this part name these namespaces in using directives; no part defines them, so they stay
// empty here (as 175 does). Types the files use from them are written where they belong.
namespace FamilyEdit.Common { }
namespace FamilyEdit.EntityManager { }
namespace FamilyEdit.Utility { }
namespace FamilyEdit.Data.PatientNoticeManager { }
namespace FamilyEdit.Data.Repositiories { }
namespace Rallato.Common.Adjustment { }
namespace Rallato.Common.Api.Guarantors { }
namespace Rallato.Common.Api.Favorites { }
namespace Rallato.Common.Controls.Dialogs { }
namespace Rallato.Common.Enums { }
namespace Rallato.Common.Financial { }
namespace Rallato.Common.Medical { }
namespace Rallato.Common.OPObjects { }
namespace Rallato.Common.Production { }
namespace Rallato.Common.Tran { }
namespace Rallato.CommonShellServices.Interface.Patient { }
namespace Rallato.FilterInterface.PhoneNumber { }
namespace Rallato.LegacyViewModels.Manage { }
namespace PatientEdit.Business { }
namespace POAssist.Financial { }
namespace PORep { }
namespace PORep.Utility { }
namespace PersistEx { }
namespace Persist.Common.MappingAttributes { }
namespace Rallato.Common.Utils { }
