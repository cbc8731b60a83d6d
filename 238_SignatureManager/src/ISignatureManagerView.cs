using Brivino.Gui.Mvvm;

namespace SignatureManager
{
    /// <summary>
    /// The Signature Manager window as its presenter shows it (SignatureManagerWindow).
    /// </summary>
    public interface ISignatureManagerView : IView<SignatureManagerViewModel>
    {
    }
}
