/*
 * Declares one call that takes an IDataId and returns a SaveSettingsResult.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public interface ISettingsController
    {
        SaveSettingsResult Execute(IDataId dataId);
    }
}
