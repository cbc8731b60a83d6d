/*
 * Declares getting and saving GlobalSettings per IDataId, with the same shape as the Load and Save
 * of IGlobalSettingsDao.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public interface IGlobalSettingsService
    {
        GlobalSettings GetGlobalSettings(IDataId dataId);
        void SaveGlobalSettings(IDataId dataId, GlobalSettings globalSettings);
    }
}
