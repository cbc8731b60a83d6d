/*
 * Pairs a SaveSettingsResult outcome with a data reference id.
 */
using Brivino.Core.Entities;

namespace Brivino.Pos.Entities
{
    public class ValidateAndSaveResponse
    {
        public SaveSettingsResult Result { get; set; }
        public IDataId DataId { get; set; }
    }
}
