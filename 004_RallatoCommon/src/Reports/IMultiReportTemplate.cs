using System.Collections.Generic;

namespace Rallato.Common.Reports
{
    /// <summary>
    /// The difference between standard register report as I understand it is that this one allows more than one 
    /// report settings string at the same time. What a generate reports call back does with one versus the other
    /// may in fact be identical, I don't know.
    ///
    /// I MADE A DIFFERENT INTERFACE SO ONE DOESN'T HAVE TO REMEMBER TO THINK ABOUT ALLOWING OR DISALLOWING ADDING
    /// MORE TO THE LIST. THEN WHEN TEMPLATE IS RUN THEY CAN BE CHANGED ONE WAY OR THE OTHER IN PROGRAM... I THINK
    /// THIS IS OVERKILL, BUT WHATEVER.
    /// 
    /// I am not sure how to abort the report if there are too many settings so I will enable this for now - 20140518
    /// UPDATE 20141011 - moved to new report menu - not just for single patient reports
    /// </summary>
    public interface IMultiReportTemplate : IRegisteredReportTemplate
    {
        /// <summary>
        /// Returns several settings entries at once, each with its own description; a false result
        /// means the entries should not be used.
        /// </summary>
        bool GetReportSettings(out List<ReportData> dataItems);
    }
}
