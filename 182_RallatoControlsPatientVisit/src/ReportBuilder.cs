/*
 * Sets up and saves a "Patient Visit Report" record. The constructor creates the record, takes its
 * DODA record into m_dodaRec and fills defaults through InitReport. Callers may then change either
 * field before SaveReportRecord inserts the record.
 */
using Rallato.PORep.Misc;
using Rallato.Shared.Legacy;
using System;

namespace Rallato.Controls.PatientVisit
{
    #region Report builder


    [Obsolete("Should derive off the report builder in poassist.  But don't want to mess with it now.")]
    internal class ReportBuilder
    {
        public ReportBasicRecord m_ReportRec;
        public StandardReport_DODA m_dodaRec;

        public ReportBuilder()
        {
            this.m_ReportRec = new ReportBasicRecord();
            this.m_dodaRec = this.m_ReportRec.GetCopyOfDodaRec();
            this.InitReport();
        }

        public void InitReport()
        {
            int stationId = LegacyFuncs.GetStationID(Rallato.Shared.Legacy.EStationIDType.StationIDForProgram);
            this.m_ReportRec.Rptname = "PatVisit.RTC";
            this.m_ReportRec.Descript = "Patient Visit Report";
            this.m_ReportRec.Rptdate = DateTime.Today;
            this.m_dodaRec.AttachRpt = (byte)0;
            this.m_dodaRec.Gender = (byte)60;
            this.m_dodaRec.Output_Option = 4;
            // The station ID is cast to byte, so an ID above 255 keeps only its low 8 bits.
            this.m_dodaRec.Test_Pattern = (byte)stationId;
        }

        public void SaveReportRecord()
        {
            // This runs before Insert so the inserted record carries any changes made to
            // m_dodaRec.
            this.m_ReportRec.SetDodaRec(this.m_dodaRec);
            this.m_ReportRec.Insert();
            LegacyFuncs.RefreshLegacyWindow(Rallato.Common.EPelneroModule.PrintModule);       //Refresh the standard report module   
        }
    }
    #endregion
}
