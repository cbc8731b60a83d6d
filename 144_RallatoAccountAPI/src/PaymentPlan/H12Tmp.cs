namespace Rallato.Common.OptionsFramework { class H12A {} }
namespace Rallato.POAssist.Progress.Items.Procs { class H12B {} }
