// Files of this part name these namespaces in using directives; no part defines them, so they stay
// empty here (as 242 does). Types the files use from them are written where they belong.
namespace Persist { }
namespace PORep { }
namespace Rallato.Common.Extension { }
namespace Rallato.Common.ExceptionManagement { }
namespace Rallato.Globals { }
namespace Rallato.ObjectLib { }
namespace Rallato.Persist.Common.Metadata { }
namespace Rallato.Persist.Extansions { }
namespace Rallato.PORep.Enum { }
namespace Rallato.PORep.Records.Common { }
namespace Rallato.PORep.Records.Treatment { }
namespace Rallato.SaveBehaviors { }
namespace Rallato.Shared.DataAccess { }
namespace Rallato.Shared.Database { }
namespace Rallato.Shared.Print { }
namespace Rallato.Shared.Settings.Prefs.Chart { }
namespace Rallato.Shared.UserSettings { }
namespace PerioObjects { }
namespace Rallato.Chart.Data { }
namespace Rallato.Chart.Geometry { }
namespace Rallato.Chart.History { }
namespace Rallato.Chart.Paint { }
