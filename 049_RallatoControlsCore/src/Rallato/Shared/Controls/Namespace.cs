// The range controls name the namespace Rallato.Shared.Controls; the suite's shared text box that
// they use, CueTextBox, is Rallato.Controls.CueTextBox, as its other callers name it.
namespace Rallato.Shared.Controls
{
}
