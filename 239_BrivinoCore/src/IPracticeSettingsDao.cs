/*
 * Loads the PracticeSettings for the record identified by an IDataId.
 */
using Brivino.Core.Entities;

namespace Brivino.Core
{
    public interface IPracticeSettingsDao
    {
        PracticeSettings Load(IDataId dataId);
    }
}
