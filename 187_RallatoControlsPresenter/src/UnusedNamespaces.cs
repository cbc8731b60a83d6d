// The presenter's files name these namespaces in using directives but use no type from them; no
// referenced part defines them, so they stay empty here (as 053 and 243 do).
namespace Rallato.Presenter.Properties { }
namespace ThemeEO { }
namespace Rallato.Controls.Core.TeethInfoViewer { }
namespace Persist.Common { }
namespace SettingsEngine { }
