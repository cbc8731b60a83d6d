// Files of this part name these namespaces in using directives; no part defines them, so they stay
// empty here (as 058 and 161 do). Types the files use from them are written where they belong.
namespace Rallato.PORep.App { }
namespace Rallato.PORep.Production.Notes { }
namespace Rallato.PORep.Office { }
namespace Rallato.PORep.Administrative { }
namespace Rallato.Common.Enumerations { }
namespace Rallato.Common.Practice { }
namespace Rallato.Common.Preferences { }
namespace Rallato.Common.ProcTable { }
namespace Rallato.Common.DayOfWeek { }
namespace Rallato.Common.Doctor { }
namespace Rallato.Common.Note { }
namespace Rallato.Common.Office { }
namespace Rallato.Common.Legacy { }
namespace Rallato.Controls.Core.Extensions { }
namespace Rallato.Shared.Nondb.XMLData { }
namespace Rallato.CanvasWrap { }
namespace Persist { }
