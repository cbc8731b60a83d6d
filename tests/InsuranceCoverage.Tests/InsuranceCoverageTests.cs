using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Claims;
using Rallato.Common.Insurance;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using InsuranceCoverage;
using InsuranceCoverage.Controllers.Factories;
using InsuranceCoverage.Dao;
using InsuranceCoverage.Helper;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using InsuranceCoverage.Presenters;
using InsuranceCoverage.Services;
using InsuranceCoverage.UseCases;
using InsuranceCoverage.Views;
using Rallato.Common.Forms;
using Xunit;

namespace InsuranceCoverage.Tests
{
    /// <summary>
    /// Patients, insureds and carriers numbered 915900-915999 in the practice database stand-in; the
    /// insurance plan jobs run as their controllers' factories join them (one service over the DAOs).
    /// </summary>
    public class InsuranceCoverageTests : IDisposable
    {
        const int Pat = 915910, PlainPat = 915911, NoInsPat = 915912, Carrier = 915920, NoteCarrier = 915921, Provider = 915950;

        static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
        }

        static void Clean()
        {
            foreach (var t in new[] { "patient:patid", "insured:insuredid", "inscarrier:insid", "ins_exceptions:planid", "ins_coverages:planid",
                                      "ins_networkproviders:planid", "provider_view:uniquerscid", "ins_dedmaxamts:planid", "ins_dedmaxdefinitions:planid" })
                Sql($"DELETE FROM admin.{t.Split(':')[0]} WHERE {t.Split(':')[1]} BETWEEN 915900 AND 915999");
            Sql("DELETE FROM admin.fullnotes WHERE notetype = 5 AND noteid BETWEEN 915900 AND 915999");
        }

        public InsuranceCoverageTests()
        {
            Clean();
            Sql(@"INSERT INTO admin.inscarrier (insid, insconame, groupname, missingtoothclause, timelimit, renewmon, insflag, providerparticipation, lastupdate)
                   VALUES (?, 'Test Dental', 'Acme', 1, 90, 1, 0, 0, now()), (?, 'Noted Dental', 'Other', 2, 0, 0, 0, 0, now())", Carrier, NoteCarrier);
            Sql("INSERT INTO admin.fullnotes (noteid, notetype, notetext, notedate) VALUES (?, 5, 'Call before crowns', now())", NoteCarrier);
            Sql("INSERT INTO admin.ins_exceptions (planid, outofnetworkflag, beginproc, endproc, servicedescription) VALUES (?, 0, 'D1110', 'D1110', 'Prophylaxis')", Carrier);
            Sql(@"INSERT INTO admin.insured (insuredid, insplanid, inspartyid, idnum, benefitbegindate)
                   VALUES (915930, ?, ?, 'SUB-1', '2026-01-01'), (915931, ?, ?, 'SUB-2', '2026-01-01')", Carrier, Pat, NoteCarrier, PlainPat);
            Sql(@"INSERT INTO admin.patient (patid, guarid, famid, lastname, firstname, priminsuredid, secinsuredid)
                   VALUES (?, ?, ?, 'Tester', 'Ina', 915930, 915931), (?, ?, ?, 'Plain', 'Pat', 915931, 0),
                          (?, ?, ?, 'None', 'Nia', 0, 0)", Pat, Pat, Pat, PlainPat, PlainPat, PlainPat, NoInsPat, NoInsPat, NoInsPat);
        }

        public void Dispose() => Clean();

        static InsuranceService Service() => new InsuranceService(new InsuranceWithPatientDao(), new InsuranceExceptionsDao(),
            new InsuranceCoverageDeductibleDao(), new InsuranceCoverageMaximumDao(), new ParticipatingProvidersDao(),
            new Pelnero.DataAccess.Faircom.ProcedureCodeDao(), new Pelnero.DataAccess.Faircom.ConnectionDao(), new InsuranceCoverageDao(),
            new PaymentTableDao(), new ClaimDao());

        [Fact]
        public void AlertIndicatorFlagsTheCarriersExceptionsNoteAndMissingToothClause()
        {
            var alerts = new InsuranceAlertControllerFactory().Make();
            // Primary: exceptions (4, which hides the note flag) and the missing tooth clause (8), over the base flag 1.
            Assert.Equal(1 | 4 | 8, alerts.GetInsuranceAlertDetail(Pat, EInsurancePosition.Primary));
            // Secondary: only the carrier's note.
            Assert.Equal(1 | 2, alerts.GetInsuranceAlertDetail(Pat, EInsurancePosition.Secondary));
            // Both positions merged: the secondary's note is hidden by the primary's exceptions.
            Assert.Equal(1 | 4 | 8, alerts.GetInsuranceAlertDetail(Pat, EInsurancePosition.None));
            Assert.Equal(0, alerts.GetInsuranceAlertDetail(NoInsPat, EInsurancePosition.None));
            Assert.Equal(0, alerts.GetInsuranceAlertDetail(PlainPat, EInsurancePosition.Secondary));
        }

        class Messages : IMessageProvider
        {
            public readonly List<string> Shown = new List<string>();
            public System.Windows.Forms.DialogResult Show(MessageDetails details) { Shown.Add(details.Text); return System.Windows.Forms.DialogResult.OK; }
        }

        static MigratePatientsToNewPlanUseCase Migration(Messages messages) => new MigratePatientsToNewPlanUseCase(
            new Pelnero.DataAccess.Faircom.ConnectionDao(), new BenefitMigratorDao(),
            new MigratePatientsToNewPlanPresenter(new MigrateInsurancePlanPatientsForm(), new InsuranceNewDefintionPresenter(new AddNewMaximumDeductibleNameForm())),
            messages);

        static int PlanOf(int insuredId)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.GetEntity<Rallato.PORep.Misc.Guestimate.InsuredRecord>(insuredId).CarrierId;
        }

        [Fact]
        public void PlanJoinMovesTheSubscribersToTheDestinationPlan()
        {
            var messages = new Messages();
            Migration(messages).ExecutePlanJoin(Carrier, NoteCarrier, false);
            Assert.Equal(NoteCarrier, PlanOf(915930));
            Assert.Contains(messages.Shown, m => m.Contains("successfully joined"));

            // The origin plan has no subscribers left: nothing changes and the user is told so.
            Migration(messages).ExecutePlanJoin(Carrier, NoteCarrier, false);
            Assert.Contains(messages.Shown, m => m.StartsWith("No subscribers are currently associated"));
            Assert.Equal(NoteCarrier, PlanOf(915931));
        }

        class Mapping : ICustomDefinitionMigratePresenter
        {
            public EInsuranceMigrateMode Mode;
            public List<DedMaxAmount> Amounts;
            public System.Windows.Forms.DialogResult Show(int count, EInsuranceMigrateMode mode, List<DedMaxAmount> amounts, List<CustomDeductibleMaxDefintion> origin,
                List<CustomDeductibleMaxDefintion> destination, List<InsMigrationSetting> settings)
            {
                Mode = mode;
                Amounts = amounts;
                return System.Windows.Forms.DialogResult.Cancel;
            }
        }

        // The subscriber's own plan changes carrier: the custom amounts of the whole family, the
        // dependant's with the subscriber's, are the ones to move to the new plan.
        [Fact]
        public void ACarrierChangeMovesTheWholeFamilysCustomAmounts()
        {
            Sql("INSERT INTO admin.ins_dedmaxdefinitions (planid, description, isdeductible) VALUES (?, 'Ortho', 1)", Carrier);
            foreach (int patient in new[] { Pat, PlainPat })
                Sql(@"INSERT INTO admin.ins_dedmaxamts (planid, dedmaxdefid, entityflag, inspartyid, patientid, yearflag, indvannualamount, indvlifetimeamount, familyannualamount, outofnetworkflag)
                       VALUES (?, (SELECT id FROM admin.ins_dedmaxdefinitions WHERE planid = ?), 1, 915930, ?, 1, 40, 0, 0, 0)", Carrier, Carrier, patient);
            Sql("UPDATE admin.insured SET insplanid = ? WHERE insuredid = 915930", NoteCarrier);

            var mapping = new Mapping();
            new MigratePatientsToNewPlanUseCase(new Pelnero.DataAccess.Faircom.ConnectionDao(), new BenefitMigratorDao(), mapping, new Messages())
                .ExecutePatientMigrate(Pat, EInsurancePosition.Primary, 915930, Carrier, true, 915930, false);
            Assert.Equal(EInsuranceMigrateMode.CarrierChange, mapping.Mode);
            Assert.Equal(new[] { Pat, PlainPat }, mapping.Amounts.Select(a => a.PatientId).OrderBy(p => p));
        }

        [Fact]
        public void ExceptionsAreWrittenPerNetworkAndReadBack()
        {
            var service = Service();
            var frequency = new InsException { BeginningProc = "D0120", EndingProc = "D0120", ServiceDescription = "Periodic exam",
                                               FrequencyVal = 2, FrequencyType = 1, FrequencyPerVal = 1, FrequencyPerType = 4, AgeMax = "18" };
            service.WriteExceptionsForCarrier(Carrier, new List<InsException> { frequency }, true);

            var outOfNetwork = service.GetExceptions(Carrier, true);
            Assert.Equal("2 per patient per 1 year/s", Assert.Single(outOfNetwork).FrequencyStr);
            Assert.Equal("18", outOfNetwork[0].AgeMax);
            // The in-network set keeps its own row.
            Assert.Equal("Prophylaxis", Assert.Single(service.GetExceptions(Carrier, false)).ServiceDescription);
            Assert.False(service.CarrierHasExceptions(NoteCarrier, true));
        }

        [Fact]
        public void CoverageTableSaveReplacesTheNetworksRows()
        {
            var service = Service();
            var preventive = new CoverageModel { BeginProc = "D1000", EndProc = "D1999", Category = "Preventive", CoveragePercent = 100, DeductibleType = EDeductibleType.Preventive };
            var basic = new CoverageModel { BeginProc = "D2000", EndProc = "D2999", Category = "Basic", CoveragePercent = 80, CoPay = 10m };
            service.SaveCoverageTableEntries(Carrier, new List<CoverageModel> { preventive, basic }, DateTime.Now, false);
            service.SaveCoverageTableEntries(Carrier, new List<CoverageModel> { basic }, DateTime.Now, true);
            service.SaveCoverageTableEntries(Carrier, new List<CoverageModel> { basic, preventive }, DateTime.Now, false);

            var inNetwork = service.GetCoverageTableEntries(Carrier, false);
            Assert.Equal(new[] { "D1000", "D2000" }, inNetwork.Select(c => c.BeginProc));
            Assert.Equal(80, inNetwork[1].CoveragePercent);
            Assert.Equal(10m, inNetwork[1].CoPay);
            Assert.Equal("Basic", Assert.Single(service.GetCoverageTableEntries(Carrier, true)).Category);
        }

        class Invoker : Brivino.Gui.Mvvm.IInvoker
        {
            public void ExecuteOrInvoke(Action method) { method(); }
        }

        [Fact]
        public void EscapeInTheCoPayCellKeepsTheCoverageUnchanged()
        {
            Service().SaveCoverageTableEntries(Carrier, new List<CoverageModel> { new CoverageModel { BeginProc = "D2000", EndProc = "D2999", Category = "Basic", CoveragePercent = 80, CoPay = 10m } }, DateTime.Now, false);
            var vm = new InsuranceCoverage.ViewModels.CoverageViewModel(new Invoker(), Service(), Carrier, true, false);
            using (var form = new System.Windows.Forms.Form())
            {
                var control = new CoverageTableControl { Dock = System.Windows.Forms.DockStyle.Fill };
                form.Controls.Add(control);
                control.Bind(vm);
                form.Show();
                vm.IsDirty = false;
                var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                var list = (Rallato.Controls.Welvavel.WelvavelControl)typeof(CoverageTableControl).GetField("welvavelControl", flags).GetValue(control);
                var column = (Rallato.Controls.Welvavel.OLVColumn)typeof(CoverageTableControl).GetField("CoPayCol", flags).GetValue(control);
                list.EditSubItem(list.GetItemFromObject(vm.CoverageRecords[0]), list.Columns.IndexOf(column));
                list.Controls.OfType<System.Windows.Forms.TextBox>().Single().Text = "25";
                list.FinishCellEdit(true);
                Assert.Equal(10m, vm.CoverageRecords[0].CoPay);
                Assert.False(vm.IsDirty);
            }
        }

        [Fact]
        public void AlertsForAnUninsuredPositionLeaveNoTransactionOpen()
        {
            var service = Service();
            Assert.Equal(0, new GetAlertIndicatorUseCase(service).GetAlerts(PlainPat, EInsurancePosition.Secondary));
            // A later write through the same service is committed, not left in a transaction.
            service.WriteExceptionsForCarrier(NoteCarrier, new List<InsException> { new InsException { BeginningProc = "D2740", EndingProc = "D2740", ServiceDescription = "Crown" } }, false);
            Assert.True(Service().CarrierHasExceptions(NoteCarrier, false));
        }

        class MessageBoxes : Brivino.Core.IFactory<IDisplayMessageBoxPresenter>
        {
            public IDisplayMessageBoxPresenter Make() => new DisplayMessageBoxPresenter();
        }

        [Fact]
        public void ALoneDecimalPointInAMetCellIsTakenAsZero()
        {
            DisplayMessageBoxPresenter.Factory = new MessageBoxes();
            var vm = new InsuranceCoverage.ViewModels.InsuranceMaxAndDedViewModel(new Invoker(), Service(), Carrier, Pat, 915930, true, false);
            using (var form = new System.Windows.Forms.Form())
            {
                var control = new InsuranceCoverage.Controls.DeductiblesPreviousYearCtrl { Dock = System.Windows.Forms.DockStyle.Fill };
                form.Controls.Add(control);
                control.Bind(vm);
                form.Show();
                var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                var type = typeof(InsuranceCoverage.Controls.DeductiblesPreviousYearCtrl);
                var list = (Rallato.Controls.Welvavel.WelvavelControl)type.GetField("previousYearWelvavelControl", flags).GetValue(control);
                var column = (Rallato.Controls.Welvavel.OLVColumn)type.GetField("individualAnnualMetColumn", flags).GetValue(control);
                var row = vm.PreviousYearDeductiblesForCarrier[0];
                row.IndividualAnnualMet = 40m;
                list.EditSubItem(list.GetItemFromObject(row), list.Columns.IndexOf(column));
                list.Controls.OfType<System.Windows.Forms.TextBox>().Single().Text = ".";
                list.FinishCellEdit();
                Assert.Equal(0m, row.IndividualAnnualMet);
            }
        }

        static decimal Amount(string column, string where, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                return Convert.ToDecimal(con.ExecuteSQLScalarQuery($"SELECT SUM({column}) FROM admin.ins_dedmaxamts WHERE {where}",
                    values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray()));
        }

        [Fact]
        public void MaximumAmountsAreUpdatedInPlaceForBothYears()
        {
            var service = Service();
            // The plan's own maximum has only its required rows.
            service.AddMaximum(new List<InsPlanCoverageMaximumAmounts> { new InsPlanCoverageMaximumAmounts { Description = "Ortho", PlanId = Carrier, IsCurrentYear = true, IndividualAnnualRequired = 1000m } },
                new MaximumDeductibleConditions { CarrierId = Carrier });
            var patient = new MaximumDeductibleConditions { CarrierId = Carrier, PatientId = Pat, InsuredId = 915930 };
            var loaded = service.GetMaximums(patient);
            var current = loaded.CurrentYearMaximums.Single(m => m.Description.StartsWith("Ortho"));
            var previous = loaded.PreviousYearMaximums.Single(m => m.Description.StartsWith("Ortho"));
            // A maximum whose definition is shared by all plans.
            current.IsPermanent = previous.IsPermanent = true;
            current.PatientId = previous.PatientId = Pat;
            current.IndividualAnnualRequired = previous.IndividualAnnualRequired = 1500m;
            current.IndividualAnnualMet = 200m;
            previous.IndividualAnnualMet = 50m;
            previous.FamilyAnnualMet = 70m;
            service.UpdateMaximum(new List<InsPlanCoverageMaximumAmounts> { current, previous }, patient);
            current.IndividualAnnualMet = 300m;
            service.UpdateMaximum(new List<InsPlanCoverageMaximumAmounts> { current }, patient);

            // The rows as written (year flag 1 for the current year): each amount row once, with its last value.
            Assert.Equal(1500m, Amount("indvannualamount", "planid = ? AND dedmaxdefid = ? AND entityflag = 0 AND yearflag = 1 AND outofnetworkflag = 0", Carrier, current.DedMaxDefId));
            Assert.Equal(300m, Amount("indvannualamount", "dedmaxdefid = ? AND entityflag = 1 AND yearflag = 1", current.DedMaxDefId));
            Assert.Equal(50m, Amount("indvannualamount", "dedmaxdefid = ? AND entityflag = 1 AND yearflag = 0", current.DedMaxDefId));
            Assert.Equal(70m, Amount("familyannualamount", "dedmaxdefid = ? AND entityflag = 4 AND yearflag = 0", current.DedMaxDefId));
        }

        // A maximum of the plan whose definition carries the number of a standard deductible type
        // (here 2, Preventive) leaves that deductible at the plan's own amount.
        [Fact]
        public void APlanMaximumDoesNotOverrideAStandardDeductible()
        {
            Sql("UPDATE admin.inscarrier SET prvdedperperson = 25 WHERE insid = ?", Carrier);
            Sql("INSERT INTO admin.ins_dedmaxdefinitions (id, planid, description, isdeductible) VALUES (2, ?, 'Ortho', 0)", Carrier);
            Sql(@"INSERT INTO admin.ins_dedmaxamts (planid, dedmaxdefid, entityflag, inspartyid, patientid, yearflag, indvannualamount, indvlifetimeamount, familyannualamount, outofnetworkflag)
                   VALUES (?, 2, 0, 0, 0, 1, 1500, 0, 0, 0)", Carrier);
            var deductibles = Service().GetDeductibles(new MaximumDeductibleConditions { CarrierId = Carrier, PatientId = Pat, InsuredId = 915930 });
            Assert.Equal(25m, deductibles.CurrentYearDeductibles.Single(d => d.Description == "Preventive").IndividualAnnualRequired);
        }

        [Fact]
        public void ParticipatingProvidersAreSavedWithTheCarriersFlag()
        {
            Sql("INSERT INTO admin.provider_view (provid, lastname, firstname, provtype, inactive, uniquerscid) VALUES ('TST1', 'Dent', 'Ada', 1, false, ?), ('TST2', 'Other', 'Bo', 1, false, ?)", Provider, Provider + 1);
            var service = Service();
            Assert.False(service.LoadInsurance(Carrier));
            var ada = service.GetAllProvidersList().Single(p => p.UniqueProvId == Provider);

            Assert.True(service.Save(Carrier, true, new List<ParticipatingProvider> { ada }));

            var reloaded = Service();
            Assert.True(reloaded.LoadInsurance(Carrier));
            Assert.Equal("TST1", Assert.Single(reloaded.GetParticipatingProvidersList()).ProviderId);
            Assert.Contains(reloaded.GetNonParticipatingProvidersList(), p => p.UniqueProvId == Provider + 1);
        }
    }
}
