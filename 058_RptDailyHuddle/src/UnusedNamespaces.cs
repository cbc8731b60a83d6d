// Files of this part name these namespaces in using directives; no part defines them, so they stay
// empty here (as 161 does). Types the files use from them are written where they belong.
namespace Rallato.PatientVisit { }
namespace Rallato.PatList.Common { }
namespace Rallato.PatList.Li { }
namespace Rallato.PORep.Scheduling { }
namespace Rallato.PORep.SysAdmin { }
namespace Rallato.Common.Register { }
namespace Rallato.ReportBase.PageFoot { }
