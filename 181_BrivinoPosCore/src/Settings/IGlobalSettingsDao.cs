/*
 * Declares loading and saving GlobalSettings, both keyed by an IDataId.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public interface IGlobalSettingsDao
    {
        GlobalSettings Load(IDataId dataId);
        void Save(IDataId dataId, GlobalSettings settings);
    }
}
