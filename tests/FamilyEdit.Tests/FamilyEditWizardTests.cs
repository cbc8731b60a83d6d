using System;
using System.Linq;
using System.Windows.Forms;
using FamilyEdit.Controls;
using FamilyEdit.Data;
using FamilyEdit.DTO;
using FamilyEdit.Presenters;
using FamilyEdit.Views;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;
using static SqlParameters.TestParameters;

namespace FamilyEdit.Tests
{
    /// <summary>
    /// The Edit Family Relations wizard as FamilyEditWizard.Launch sets it up, driven the way its pages are
    /// (tile clicks, Move, Next, the balance choice, Finish), against the practice database stand-in (db/setup.sh).
    /// </summary>
    public class FamilyEditWizardTests : IDisposable
    {
        const int Hal = 918201, Hanna = 918202, Hugo = 918203, Iris = 918211;
        const int First = 918200, Last = 918299;

        static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, Parameters(values));
        }

        static decimal Number(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
            {
                object value = con.ExecuteSQLScalarQuery(sql, Parameters(values));
                return value == null || value == DBNull.Value ? 0m : Convert.ToDecimal(value);
            }
        }

        static void Clean()
        {
            Sql("DELETE FROM admin.entitylink WHERE linktype = 6 AND patientid IN (SELECT procid FROM admin.fullproclog WHERE guarid BETWEEN ? AND ?)", First, Last);
            Sql("DELETE FROM admin.entitylink WHERE linktype IN (1, 4) AND guarid BETWEEN ? AND ?", First, Last);
            Sql("DELETE FROM admin.fullnotes WHERE notetype = 1 AND noteid IN (SELECT procid FROM admin.fullproclog WHERE guarid BETWEEN ? AND ?)", First, Last);
            Sql("DELETE FROM admin.fullproclog WHERE guarid BETWEEN ? AND ? OR patid BETWEEN ? AND ?", First, Last, First, Last);
            Sql("DELETE FROM admin.patient WHERE patid BETWEEN ? AND ?", First, Last);
            Sql("DELETE FROM admin.v_patient WHERE patient_id BETWEEN ? AND ?", First, Last);
            Sql("DELETE FROM admin.aging WHERE guarid BETWEEN ? AND ?", First, Last);
            Sql("DELETE FROM admin.payplan WHERE patid BETWEEN ? AND ?", First, Last);
            Sql("DELETE FROM admin.totals WHERE provid IN ('FT01', 'FT02')");
            Sql("DELETE FROM admin.options WHERE optionsection = 'Family' AND optionkey LIKE 'DefaultFamilyEdit%'");
        }

        public FamilyEditWizardTests()
        {
            Clean();
            Sql("INSERT INTO admin.patient (patid, guarid, famid, isguar, isheadofhouse, status, fampos, gender, lastname, firstname, mi, birthdate, provid1) VALUES " +
                "(?, ?, ?, true, true, 1, 1, 1, 'Homer', 'Hal', '', '1970-03-01', 'FT01'), " +
                "(?, ?, ?, false, false, 1, 2, 2, 'Homer', 'Hanna', '', '1972-05-01', 'FT01'), " +
                "(?, ?, ?, false, false, 1, 3, 1, 'Homer', 'Hugo', '', '2000-07-01', 'FT01'), " +
                "(?, ?, ?, true, true, 1, 1, 2, 'Irving', 'Iris', '', '1980-01-01', 'FT01')",
                Hal, Hal, Hal, Hanna, Hal, Hal, Hugo, Hal, Hal, Iris, Iris, Iris);
            Sql("INSERT INTO admin.v_patient (patient_id, guar_id, first_name, last_name, status, gender, birth_date, pri_provider_id) " +
                "SELECT patid, guarid, firstname, lastname, status, gender, birthdate, provid1 FROM admin.patient WHERE patid BETWEEN ? AND ?", First, Last);
            // Completed procedures (chart status 102) and a payment (90, class 1); Hanna's older visit is in history.
            Sql("INSERT INTO admin.fullproclog (patid, guarid, procdate, createdate, chartstatus, proclogclass, proclogorder, amt, provid, history, proccodeid, surfm) VALUES " +
                "(?, ?, now()::date - 10, now()::date - 10, 102, 9, 0, 120, 'FT01', false, 0, 0), " +
                "(?, ?, now()::date - 10, now()::date - 10, 102, 9, 0, 80, 'FT01', false, 0, 0), " +
                "(?, ?, now()::date - 10, now()::date - 10, 102, 9, 0, 50, 'FT01', false, 0, 0), " +
                "(?, ?, now()::date - 5, now()::date - 5, 90, 1, 1, -20, 'FT01', false, 0, 0), " +
                "(?, ?, now()::date - 60, now()::date - 60, 102, 9, 0, 200, 'FT02', true, 0, 0), " +
                "(?, ?, now()::date - 3, now()::date - 3, 102, 9, 0, 75, 'FT01', false, 0, 0)",
                Hanna, Hal, Hugo, Hal, Hal, Hal, Hanna, Hal, Hanna, Hal, Iris, Iris);
            Sql("INSERT INTO admin.aging (guarid, agingdate, aging0to30, aging31to60, aging61to90, aging91plus, lastpayamt, lastinspayamt, billingtype) VALUES " +
                "(?, now()::date, 230, 0, 200, 0, 0, 0, 0), (?, now()::date, 75, 0, 0, 0, 0, 0, 0)", Hal, Iris);
            Sql("INSERT INTO admin.payplan (patid, guarid, total) VALUES (?, ?, 300)", Hanna, Hal);
            // Hanna's emergency contact (an eDex contact, entity 918299) on the family's list.
            Sql("INSERT INTO admin.entitylink (linktype, entityid, patientid, guarid, relationship) VALUES (1, 918299, ?, ?, 'sister'), (4, 918299, 0, ?, '')", Hanna, Hal, Hal);
            Sql("INSERT INTO admin.totals (provid, totalstype, mon, yr, chargesadj, chargesadjytd, paymentsadj, paymentsadjytd, rec0, rec30, rec60, rec90, _rec120, currentcreditbalance, totalcharges) " +
                "VALUES ('FT01', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0), ('FT02', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0)");
            // The family edit's offsetting adjustment types (charge, credit), as its settings dialog saves them.
            Sql("INSERT INTO admin.options (optionsection, optionkey, optionvalue) VALUES " +
                "('Family', 'DefaultFamilyEditChargeAdjustmentTypeId', '125'), ('Family', 'DefaultFamilyEditCreditAdjustmentTypeId', '124')");
        }

        public void Dispose()
        {
            Clean();
        }

        /// <summary>What FamilyEditWizard.Launch builds, and the wizard's first page as its form load fills it.</summary>
        static FamilyEditMainViewPresenter Open(int guarId, out IFamilyEditUnitOfWork unitOfWork)
        {
            var daoRepository = new DaoRepository();
            ((IDaoRepository)daoRepository).CreateAllDataAccess(DateTime.Now);
            unitOfWork = new FamilyEditUnitOfWork(daoRepository, DateTime.Now, new Manager().CreateConnection());
            unitOfWork.FillFamily1PatientInfoList(guarId);

            var view = new FamilyEditMainView();
            view.SetUnitOfWork(unitOfWork);
            var presenter = (FamilyEditMainViewPresenter)view.FamilyEditMainViewPresenter;
            presenter.InitialFamilyEvent(view, EventArgs.Empty);
            ((EditFamilyCtlPresenter)((EditFamilyCtl)presenter.EditFamilyCtl).EditFamilyCtlPresenter).InitialLoad(view, EventArgs.Empty);
            return presenter;
        }

        /// <summary>Clicks the patient's tile in Family 1, then Move >>, then Next to the Balances page.</summary>
        static void MoveToNewFamily(FamilyEditMainViewPresenter presenter, int patId)
        {
            var editPresenter = ((EditFamilyCtl)presenter.EditFamilyCtl).EditFamilyCtlPresenter;
            editPresenter.Panel1Mod.Single(t => t.Patient.Patid == patId)
                .tableLayoutPanel1_MouseClick(null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            editPresenter.MoveFamily(null, EventArgs.Empty);
            for (int page = 0; page < 3; page++)
                presenter.NextBtnClickEvent(null, EventArgs.Empty);
        }

        [Fact]
        public void SplitMovesThePatientWithLedgerPayPlanContactsAndBalanceToANewFamily()
        {
            var presenter = Open(Hal, out _);
            MoveToNewFamily(presenter, Hanna);

            Assert.True(presenter.SaveWork());
            Assert.Equal(Hanna, Number("SELECT guarid FROM admin.patient WHERE patid = ?", Hanna));
            Assert.Equal(Hal, Number("SELECT guarid FROM admin.patient WHERE patid = ?", Hugo));
            Assert.Equal(3, Number("SELECT count(*) FROM admin.fullproclog WHERE patid = ? AND guarid = ?", Hanna, Hanna));
            Assert.Equal(Hanna, Number("SELECT guarid FROM admin.payplan WHERE patid = ?", Hanna));
            Assert.Equal(Hanna, Number("SELECT guarid FROM admin.entitylink WHERE linktype = 1 AND patientid = ?", Hanna));
            Assert.Equal(1, Number("SELECT count(*) FROM admin.entitylink WHERE linktype = 4 AND entityid = 918299 AND guarid = ?", Hanna));
            // Aging recalculated for both families: 120 - 20 + 200 moved, 80 + 50 stay.
            Assert.Equal(300, Number("SELECT aging0to30 + aging31to60 + aging61to90 + aging91plus FROM admin.aging WHERE guarid = ?", Hanna));
            Assert.Equal(130, Number("SELECT aging0to30 + aging31to60 + aging61to90 + aging91plus FROM admin.aging WHERE guarid = ?", Hal));
            Assert.Equal(0, Number("SELECT count(*) FROM admin.fullproclog WHERE chartstatus = 90 AND proclogclass = 2 AND guarid BETWEEN ? AND ?", First, Last));
        }

        [Fact]
        public void ASplitToAGuarantorOfAnotherProviderMovesTheBalanceToThatProvidersTotals()
        {
            Sql("UPDATE admin.patient SET provid1 = 'FT02' WHERE patid = ?", Hanna);
            var presenter = Open(Hal, out _);
            MoveToNewFamily(presenter, Hanna);

            Assert.True(presenter.SaveWork());
            // Hanna's current balance (120 - 20) leaves Hal's provider FT01 for her own, FT02.
            Assert.Equal(-100, Number("SELECT rec0 FROM admin.totals WHERE provid = 'FT01' AND totalstype = 0"));
            Assert.Equal(100, Number("SELECT rec0 FROM admin.totals WHERE provid = 'FT02' AND totalstype = 0"));
        }

        [Fact]
        public void KeepingTheBalanceOnTheFamilyBooksLinkedOffsettingAdjustmentsAndTotals()
        {
            var presenter = Open(Hal, out _);
            MoveToNewFamily(presenter, Hanna);
            // "Keep balance on family" on the Balances page.
            presenter.SetMoveFamily1BalanceToNewFamily(null, new FamilyEdit.Business.FamilyEditEventArgs(false));

            Assert.True(presenter.SaveWork());
            // Hanna's history balance with provider FT02 (200) stays with Hal's family: +200 there, -200 in hers,
            // offsetting (surfm 1), of the family edit's adjustment types, linked to each other.
            Assert.Equal(200, Number("SELECT amt FROM admin.fullproclog WHERE chartstatus = 90 AND proclogclass = 2 AND surfm = 1 AND proclogorder = 125 AND provid = 'FT02' AND guarid = ?", Hal));
            Assert.Equal(-200, Number("SELECT amt FROM admin.fullproclog WHERE chartstatus = 90 AND proclogclass = 2 AND surfm = 1 AND proclogorder = 124 AND provid = 'FT02' AND guarid = ?", Hanna));
            Assert.Equal(1, Number("SELECT count(DISTINCT entityid) FROM admin.entitylink WHERE linktype = 6 AND patientid IN (SELECT procid FROM admin.fullproclog WHERE guarid BETWEEN ? AND ? AND proclogclass = 2)", First, Last));
            Assert.Equal(200, Number("SELECT chargesadj FROM admin.totals WHERE provid = 'FT02' AND totalstype = 0"));
            Assert.Equal(-200, Number("SELECT paymentsadj FROM admin.totals WHERE provid = 'FT02' AND totalstype = 0"));
            Assert.Equal(330, Number("SELECT aging0to30 + aging31to60 + aging61to90 + aging91plus FROM admin.aging WHERE guarid = ?", Hal));
            Assert.Equal(100, Number("SELECT aging0to30 + aging31to60 + aging61to90 + aging91plus FROM admin.aging WHERE guarid = ?", Hanna));
        }

        /// <summary>Family 2 chosen in the patient picker, the patient's tile moved to it, "Keep balance on family", Finish.</summary>
        static void MoveToOtherFamilyKeepingTheBalance(int fromGuarId, int toGuarId, int patId)
        {
            var presenter = Open(fromGuarId, out var unitOfWork);
            unitOfWork.FillFamily2PatientInfoList(toGuarId);
            foreach (var member in unitOfWork.Family2InfoList)
                unitOfWork.Family2Mod.Add(new PatientTileDto { Patid = member.PatId, Guarid = member.GuarId, IsHOH = member.IsHofH });
            var moved = unitOfWork.Family1Mod.Single(t => t.Patid == patId);
            unitOfWork.Family1Mod.Remove(moved);
            unitOfWork.Family2Mod.Add(moved);
            presenter.SetMoveFamily1BalanceToNewFamily(null, new FamilyEdit.Business.FamilyEditEventArgs(false));
            Assert.True(presenter.SaveWork());
        }

        [Fact]
        public void AnEarlierEditsOffsettingAdjustmentStaysWithItsFamilyWhenThePatientMovesBack()
        {
            Sql("INSERT INTO admin.fullproclog (patid, guarid, procdate, createdate, chartstatus, proclogclass, proclogorder, amt, provid, history, proccodeid, surfm) VALUES (?, ?, now()::date - 60, now()::date - 60, 102, 9, 0, 90, 'FT02', true, 0, 0)", Hugo, Hal);
            MoveToOtherFamilyKeepingTheBalance(Hal, Iris, Hugo);
            MoveToOtherFamilyKeepingTheBalance(Iris, Hal, Hugo);

            Assert.Equal(Hal, Number("SELECT guarid FROM admin.patient WHERE patid = ?", Hugo));
            // The first edit's -90 in Iris's family is linked to its +90 in Hal's: it stays, booked to Iris.
            Assert.Equal(Iris, Number("SELECT patid FROM admin.fullproclog WHERE guarid = ? AND proclogclass = 2 AND amt = -90", Iris));
            Assert.Equal(0, Number("SELECT sum(amt) FROM admin.fullproclog WHERE guarid = ? AND provid = 'FT02'", Iris));
            Assert.Equal(90, Number("SELECT sum(amt) FROM admin.fullproclog WHERE guarid = ? AND provid = 'FT02' AND patid <> ?", Hal, Hanna));
        }

        /// <summary>Family 2 chosen in the patient picker, every tile merged into Family 1 (its head of house loses the role).</summary>
        static FamilyEditMainViewPresenter MergeIrisIntoHal(out IFamilyEditUnitOfWork unitOfWork)
        {
            var presenter = Open(Hal, out unitOfWork);
            unitOfWork.FillFamily2PatientInfoList(Iris);
            unitOfWork.Family1Mod.Add(new PatientTileDto { Patid = Iris, Guarid = Iris, IsHOH = false });
            return presenter;
        }

        [Fact]
        public void MergeMovesTheSecondFamilyAndItsBalanceIntoTheFirst()
        {
            var presenter = MergeIrisIntoHal(out _);

            Assert.True(presenter.SaveWork());
            Assert.Equal(Hal, Number("SELECT guarid FROM admin.patient WHERE patid = ?", Iris));
            Assert.Equal(Hal, Number("SELECT guarid FROM admin.fullproclog WHERE patid = ?", Iris));
            Assert.Equal(0, Number("SELECT count(*) FROM admin.aging WHERE guarid = ?", Iris));
            Assert.Equal(505, Number("SELECT aging0to30 + aging31to60 + aging61to90 + aging91plus FROM admin.aging WHERE guarid = ?", Hal));
        }

        [Fact]
        public void MergeCombinesTheOpeningBalancesTakingTheCreditOffTheOldestAmounts()
        {
            // Opening balances (chart status 90, class 0, order 1), whose lab expense holds the 91+ days part:
            // together a credit of 70 against 40 there.
            Sql("INSERT INTO admin.fullproclog (patid, guarid, procdate, createdate, chartstatus, proclogclass, proclogorder, amt, labexpense, materialcost, amtpriminspaid, amtsecinspaid, provid, history, proccodeid, surfm) VALUES " +
                "(?, ?, now()::date - 120, now()::date - 120, 90, 0, 1, -50, 30, 0, 0, 0, 'FT01', false, 0, 0), " +
                "(?, ?, now()::date - 120, now()::date - 120, 90, 0, 1, -20, 10, 0, 0, 0, 'FT01', false, 0, 0)", Hal, Hal, Iris, Iris);
            var presenter = MergeIrisIntoHal(out _);

            Assert.True(presenter.SaveWork());
            const string OpeningBalance = " FROM admin.fullproclog WHERE chartstatus = 90 AND proclogclass = 0 AND proclogorder = 1 AND guarid = ?";
            Assert.Equal(-30, Number("SELECT amt" + OpeningBalance, Hal));
            Assert.Equal(0, Number("SELECT labexpense + materialcost" + OpeningBalance, Hal));
            Assert.Equal(0, Number("SELECT count(*)" + OpeningBalance, Iris));
        }

        [Fact]
        public void MergeWithoutAnAgingRowChangesNothing()
        {
            Sql("DELETE FROM admin.aging WHERE guarid = ?", Iris);
            var presenter = MergeIrisIntoHal(out _);

            Assert.False(presenter.SaveWork());
            Assert.Equal(Iris, Number("SELECT guarid FROM admin.patient WHERE patid = ?", Iris));
            Assert.Equal(Iris, Number("SELECT guarid FROM admin.fullproclog WHERE patid = ?", Iris));
        }
    }
}
