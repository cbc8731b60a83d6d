/*
 * Contract for loading clinical-note rows between two date-times; the connection argument is
 * optional and defaults to null.
 */
using System;
using System.Collections.Generic;

using Rallato.Persist;
using Rallato.Persist.Common;

namespace SignatureManager.Entities
{
    public interface ISignatureManagerListDataService
    {
        List<ClinicalNoteInfo> GetClinicalNoteListData(DateTime startDateTime, DateTime endDateTime, IConnection connection = null);
    }
}
