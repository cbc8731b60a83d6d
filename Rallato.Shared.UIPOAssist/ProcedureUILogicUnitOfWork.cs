using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Progress;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;
using Rallato.PORep.Progress;

namespace Rallato.Shared.UIPOAssist
{
    /// <summary>
    /// The native modules' procedure saves (278's Module1): a procedure record written, a treatment-planned
    /// procedure set complete, a procedure deleted (after the question where the module asks for one).
    /// </summary>
    public static class ProcedureUILogicUnitOfWork
    {
        /// <summary>Completes one treatment-planned procedure today, keeping its planned date.</summary>
        public static bool SetTxComplete(ProcedureContainer procedure)
        {
            if (procedure.TpDate == DateTime.MinValue)
                procedure.TpDate = procedure.Date;
            return Complete(procedure);
        }

        /// <summary>Completes the patient's procedures today (each keeps the planned date that its TpDate holds); throws where one cannot be written, so that the caller rolls back.</summary>
        public static void CompleteProcedures(ProcedureContainer[] procedures, Patient patient)
        {
            ProcedureContainer done = procedures.FirstOrDefault(p => p.ChartStatus == EChartStatus.Completed);
            if (done != null)
                throw new InvalidOperationException("Procedure " + done.ProcedureId + " is already complete.");
            foreach (ProcedureContainer procedure in procedures)
            {
                if (!Complete(procedure))
                    throw new InvalidOperationException("Procedure " + procedure.ProcedureId + " could not be set complete.");
            }
        }

        /// <summary>Writes the procedure's record as the module changed it.</summary>
        public static bool UpdateProcedure(ProcedureContainer procedure, bool overrideProcedureFlag)
        {
            procedure.OverrideProcedureFlag = overrideProcedureFlag;
            return procedure.ProcedureId != 0 && procedure.ToRecord().Update();
        }

        /// <summary>Deletes the procedure's row; with byQuery the user is asked first and No keeps it.</summary>
        public static bool DeleteProcedure(int procedureId, bool byQuery)
        {
            var record = new ProcedureRecord(procedureId);
            if (record.ProcedureId != procedureId || procedureId == 0)
                return false;
            if (byQuery && MessageBox.Show("Delete the selected procedure?", "Delete Procedure", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;
            return record.Delete();
        }

        private static bool Complete(ProcedureContainer procedure)
        {
            if (procedure.ChartStatus == EChartStatus.Completed)
                return false;
            procedure.ChartStatus = EChartStatus.Completed;
            procedure.Date = DateTime.Today;
            return procedure.ToRecord().Update();
        }
    }
}
