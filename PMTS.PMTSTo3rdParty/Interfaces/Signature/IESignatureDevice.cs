namespace PMTS.PMTSTo3rdParty.Interfaces.Signature
{
    /// <summary>
    /// A signature pad driver, loaded by path from its DLL: reports whether its pad is attached and
    /// captures one signature, or null when none was given.
    /// </summary>
    public interface IESignatureDevice
    {
        bool Connected { get; }

        IESignReturnObject GetSignature();
    }
}
