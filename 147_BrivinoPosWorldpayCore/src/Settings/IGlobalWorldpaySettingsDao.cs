/*
 * Declares storage of global Worldpay settings keyed by data id: load, save or remove one entry,
 * or load every entry as a dictionary.
 */
using Brivino.Core.Entities;
using System.Collections.Generic;

namespace Brivino.Pos.Worldpay.Core.Settings
{
    public interface IGlobalWorldpaySettingsDao
    {
        GlobalWorldpaySettings Load(IDataId dataId);

        void Save(IDataId dataId, GlobalWorldpaySettings settings);

        void Remove(IDataId dataId);

        Dictionary<IDataId, GlobalWorldpaySettings> LoadAll(); 
    }
}
