/*
 * Keeps a copy of the whole ERA data model as JSON text, stored in a note row attached to the EOB
 * id with attach type 1001.
 */
using ERA.Interfaces;
using Brivino.Logging;
using Newtonsoft.Json;
using Rallato.PORep.eDex;
using Rallato.Persist.Common;
using System;

namespace ERA.DAL
{
    public class SaveRawEraDao : ISaveRawEraDao
    {
        private static ILog log = Logging.MakeLogger<SaveRawEraDao>();
        /// <summary>
        /// Any failure, from serialization or the insert, is logged at Info level and swallowed.
        /// Insert's return value is not checked, so callers cannot tell whether the copy was saved.
        /// </summary>
        public void Save(int eobId, IDataModel era, IConnection connection)
        {
            try
            {
                var rawEraString = JsonConvert.SerializeObject(era);
                var rawEraNote = new eDexNoteRecord()
                {
                    Notetext = rawEraString,
                    Attachedtoid = eobId,
                    Attachtotype = 1001
                };
                rawEraNote.Insert(connection);
            }
            catch (Exception ex)
            {
                log.Info($"Could not save raw ERA data: ", ex);
            }
        }
    }
}
