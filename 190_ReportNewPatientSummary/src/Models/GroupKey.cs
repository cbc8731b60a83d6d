/*
 * Identifies a report group by name so it can act as a grouping or dictionary key; Equals and
 * GetHashCode both look only at Name, so IsActive never affects which group a key matches.
 */
using System;
using Rallato.Common.Helpers;
using Report.NewPatientSummary.Data;
using Report.NewPatientSummary.Models;

namespace Report.NewPatientSummary.Models;

public class GroupKey
{
    public GroupKey()
    {
        IsActive = true;
    }

    public GroupKey(string name) : this()
    {
        Name = name;
    }
    public string Name { get; set; }

    public bool IsActive { get; set; }

    public override int GetHashCode()
    {
        // A null name hashes to 0, which agrees with Equals, where two null-named keys compare
        // equal.
        if(Name == null)
        {
            return 0;
        }

        return Name.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        var grp = obj as GroupKey;
        
        return string.Equals(Name, grp?.Name);
    }
}
