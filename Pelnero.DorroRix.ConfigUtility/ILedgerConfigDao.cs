using System.IO;

namespace Pelnero.DorroRix.ConfigUtility
{
    /// <summary>
    /// Access to Ledger.exe.config for <see cref="ModifyLedgerConfigUtility"/>: one stream to read it, the same
    /// stream emptied to write it back.
    /// </summary>
    public interface ILedgerConfigDao
    {
        Stream ConfigFileStreamForReading();
        Stream ConfigFileStreamForWriting();
        bool ConfigFileExists();
    }
}
