// Files of this part name these namespaces in using directives; no part defines them, so they stay
// empty here (as 080 and 242 do). Types the files use from them are written where they belong.
namespace Persist { }
namespace Rx.Client { }
namespace Rallato.Common.Smart { }
namespace Rallato.Common.Events { }
namespace Rallato.POAssist.Common { }
namespace Rallato.Controls.Corporate { }
namespace Rallato.Controls.Reports.Dateline { }
namespace Rallato.Legacy.AppointmentBook { }
namespace Rallato.PatientVisit { }
namespace Rallato.ApptList.HelperFuncs { }
namespace Rallato.ApptList.Controls { }
