// Files of this part name these namespaces in using directives; no part defines them, so they stay
// empty here (as 242 does). Types the files use from them are written where they belong.
namespace Persist { }
namespace PORep { }
namespace Rallato.Common.Attachments { }
namespace Rallato.Common.Exception { }
namespace Rallato.POAssist.Progress.Attachments { }
namespace Rallato.POAssist.Progress.TxGroup { }
namespace Rallato.POAssist.EntityTypes { }
namespace Rallato.Imaging.Filtering { }
namespace Rallato.Imaging.Annotations { }
namespace Rallato.Imaging.BitonalImages { }
namespace Rallato.Imaging.Builder.Reports { }
namespace Rallato.Shared.Debug { }
