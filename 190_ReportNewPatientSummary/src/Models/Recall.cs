using System;
using Rallato.Common.Helpers;
using Report.Common.Models;

namespace Report.NewPatientSummary.Models;

public class Recall
{
    public Recall()
    {
    }

    /// <summary>
    /// Throws on null because the clone and the Name read both need the record.
    /// </summary>
    public Recall(ContinuingCare record)
    {
        if (record == null) throw new ArgumentNullException(nameof(record));
        CloneHelper.ShallowClone(record, this);

        // The clone cannot fill ContinuingCare because the source exposes the name as Name.
        ContinuingCare = record.Name;
    }

    ///<summary>
    /// Unique Identifier
    ///</summary>
    public short Id { get; set; }
    
    ///<summary>
    /// Continuing care name
    ///</summary>
    public string ContinuingCare { get; set; }

    ///<summary>
    /// Due Date
    ///</summary>
    public DateTime DueDate { get; set; }
}
