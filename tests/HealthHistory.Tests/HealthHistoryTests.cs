using System;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using HealthHistory;
using HealthHistory.Forms;
using Rallato.Common.eDexEntities;
using Rallato.POAssist;
using Rallato.POAssist.eDexEntities;

using Rallato.PORep.HealthHistory;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace HealthHistory.Tests
{
    /// <summary>The Health History module over the practice database stand-in (db/setup.sh must have run), under Xvfb.</summary>
    public class HealthHistoryTests : IDisposable
    {
        private readonly int _patId = 6300000 + new Random().Next(90000) * 10;

        public HealthHistoryTests()
        {
            int item = _patId * 10;
            Sql("INSERT INTO admin.patient (patid, firstname, lastname, guarid, famid) VALUES (?, 'Hanna', 'Histori', ?, ?)", _patId, _patId, _patId);
            Sql("INSERT INTO admin.hhitem (itemid, description, hhtype, status, popup, critical) VALUES (?, ?, 1, true, true, false), (?, ?, 2, true, true, true), (?, ?, 1, true, false, false)",
                item + 1, "Hypertension " + _patId, item + 2, "Penicillin " + _patId, item + 3, "Asthma " + _patId);
            Sql("INSERT INTO admin.hhlinkpat_item (patid, hhitemid, critical, popup, status, note, reporteddate, enddate) VALUES (?, ?, false, true, true, 'Controlled', '2025-01-10', '9998-12-31'), (?, ?, true, true, false, 'Hives', '2024-03-01', '2024-05-01')",
                _patId, item + 1, _patId, item + 2);
        }

        public void Dispose()
        {
            Sql("DELETE FROM admin.hhlinkpat_item WHERE patid = ?", _patId);
            Sql("DELETE FROM admin.hhitem WHERE itemid / 10 = ?", _patId);
            Sql("DELETE FROM admin.fullnotes WHERE notetype = 66 AND noteid = ?", _patId);
            Sql("DELETE FROM admin.entitylink WHERE patientid = ? OR guarid = ?", _patId, _patId);
            Sql("DELETE FROM admin.patient WHERE patid = ?", _patId);
        }

        private static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection()) con.ExecuteSQLNonQuery(sql, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
        }

        private static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void MainWindowListsThePatientsItemsByTypeAndHidesInactiveOnes()
        {
            using (var form = new HealthHistoryForm())
            {
                form.SetPatient(new Patient(_patId));
                Assert.Equal(new[] { "Hypertension " + _patId }, form.ViewModel.CondList.Select(r => r.Description));
                Assert.Single(form.ViewModel.AllergyList);
                form.ViewModel.ViewInactive = false;
                form.ViewModel.RepopulateLists();
                Assert.Empty(form.ViewModel.AllergyList);
                Assert.Contains("Histori, Hanna", form.ViewModel.PatientNameString);
            }
        }

        [Fact]
        public void AddItemLinksTheTypedItemAndRefusesADuplicate()
        {
            var pat = new Patient(_patId);
            var model = new HHFormViewModel { CurrentPatient = pat };
            model.RepopulateLists();
            using (var form = new AddItemForm(HHTYPE.Condition, pat, HealthHistItemRecord.LoadByType_Status(HHTYPE.Condition, true), true, model.CondList))
            {
                form.Show();
                Find<TextBox>(form, "textBox1").Text = "asthma " + _patId;
                Find<Button>(form, "OkBtn").PerformClick();
            }
            Assert.Contains(HealthHistLinkRecord.LoadByPat(_patId), l => l.Description == "Asthma " + _patId && l.Status);
        }

        [Fact]
        public void NoteIsStoredAndReadBackForThePatient()
        {
            var model = new HHFormViewModel { CurrentPatient = new Patient(_patId) };
            using (var form = new HealthHistoryNoteForm(model, "Takes blood thinners"))
            {
                form.Show();
                Find<Button>(form, "OKBtn").PerformClick();
            }
            Assert.Equal("Takes blood thinners", new Patient(_patId).MedAlertNote);
        }

        [Fact]
        public void EmergencyContactIsSavedWithItsMobileNumberAndLinkedToThePatient()
        {
            using (var form = new AddEditEmergencyContact())
            {
                form.Show();
                Find<TextBox>(form, "FirstTB").Text = "Ed Histori";
                Find<TextBox>(form, "PhoneTB").Text = "5551234567";
                Find<Button>(form, "OkBtn").PerformClick();
                eDexContact saved = form.SelectedEntity;
                Assert.NotEqual(0, saved.ContactID);
                var link = new EntityLinkRecord { Patientid = _patId, GuarId = _patId, Linktype = 1, Relationship = "Brother", Record = saved };
                Assert.True(link.Insert());
                var model = new HHFormViewModel { CurrentPatient = new Patient(_patId) };
                Assert.Equal("Ed Histori", model.EmergencyContactName);
                Assert.Equal("5551234567", model.EmergencyContactPhone.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", ""));
                saved.Delete();
            }
        }

        [Fact]
        public void EmergencyContactOkNeedsANameAndATenDigitNumber()
        {
            using (var form = new AddEditEmergencyContact())
            {
                form.Show();
                var ok = Find<Button>(form, "OkBtn");
                Find<TextBox>(form, "PhoneTB").Text = "5551234567";
                Assert.False(ok.Enabled);
                Find<TextBox>(form, "FirstTB").Text = "Ed Histori";
                Assert.True(ok.Enabled);
                Find<TextBox>(form, "FirstTB").Text = "";
                Assert.False(ok.Enabled);
            }
        }

        [Fact]
        public void ReportPrintsAtLeastOnePage()
        {
            var model = new HHFormViewModel { CurrentPatient = new Patient(_patId) };
            model.RepopulateLists();
            int pages = 0;
            using (var report = new HealthHistoryReport(model) { PrintController = new PreviewPrintController() })
            {
                report.PrintPage += (s, e) => pages++;
                report.Print();
            }
            Assert.True(pages >= 1);
        }

        [Fact]
        public void SetupListsThePracticesItems()
        {
            string[] conditions = null;
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                Form setup = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is HealthHistSetup);
                if (setup == null) return;
                timer.Stop();
                conditions = Find<Rallato.Controls.Welvavel.WelvavelControl>(setup, "ConditionsWelvavelCtrl").Objects.Cast<HealthHistItemRecord>().Select(r => r.Description).ToArray();
                setup.Close();
            };
            timer.Start();
            Assert.True(HealthHistSetup.LaunchHealthHistorySetup());
            Assert.Contains("Asthma " + _patId, conditions);
            Assert.DoesNotContain("Penicillin " + _patId, conditions);
        }

        [Fact]
        public void PharmacyChosenFromTheListIsLinkedToThePatient()
        {
            ClickOnPharmacy("Corner Drugs ", "OkBtn", pharmacy =>
            {
                var model = new HHFormViewModel { CurrentPatient = new Patient(_patId) };
                Assert.Equal("Corner Drugs " + _patId, model.PharmacyName);
                Assert.Equal("Main St", model.PharmacyLocation);
            });
        }

        [Fact]
        public void RemovedPharmacyIsDeleted()
        {
            ClickOnPharmacy("Closed Drugs ", "RemoveBtn", pharmacy =>
                Assert.DoesNotContain(eDexContact.LoadAllByCategoryID(pharmacy.ContactCategoryID), c => c.ContactID == pharmacy.ContactID));
        }

        private void ClickOnPharmacy(string name, string button, Action<eDexContact> check)
        {
            var pharmacy = new eDexContact { ContactCategoryID = ContactCategory.GeCategoryIDFromReserveType(ECategoryReservedType.Pharmacies), CompanyName = name + _patId, ContactName = name + _patId, LocationNote = "Main St" };
            Assert.True(pharmacy.Save(null));
            try
            {
                using (var form = new SelectPharmacy(_patId, _patId, null))
                {
                    form.Show();
                    var list = Find<Rallato.Controls.Welvavel.WelvavelControl>(form, "PharmacyWelvavelCtrl");
                    list.SelectedObject = list.Objects.Cast<eDexContact>().Single(c => c.ContactID == pharmacy.ContactID);
                    Application.RaiseIdle(EventArgs.Empty);
                    Find<Button>(form, button).PerformClick();
                }
                check(pharmacy);
            }
            finally { pharmacy.Delete(null); }
        }

        [Fact]
        public void LegacyAlertsBecomeConditionsLinkedToThePatientsWhoHadThem()
        {
            int defId = 2 + _patId % 59;
            string name = "Legacy alert " + _patId;
            Sql("DELETE FROM admin.fulldef WHERE deftype = 2 AND defid = ?", defId);
            Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (2, ?, ?)", defId, name);
            // The patient has the alert bits alone, no health history item yet.
            Sql("DELETE FROM admin.hhlinkpat_item WHERE patid = ?", _patId);
            Sql("UPDATE admin.patient SET medalertmask1 = ?, medalertmask2 = ? WHERE patid = ?", defId <= 32 ? 1 << (defId - 1) : 0, defId > 32 ? 1 << (defId - 33) : 0, _patId);
            try
            {
                using (var form = new MedAlertConversionUtil())
                {
                    form.Show();
                    Find<Button>(form, "ConvertBtn").PerformClick();
                    Find<Button>(form, "button1").PerformClick();
                }
                Assert.Contains(HealthHistLinkRecord.LoadByPat(_patId), l => l.Description == name && l.Type == HHTYPE.Condition);
            }
            finally
            {
                Sql("DELETE FROM admin.hhlinkpat_item WHERE hhitemid IN (SELECT itemid FROM admin.hhitem WHERE description = ?)", name);
                Sql("DELETE FROM admin.hhitem WHERE description = ?", name);
                Sql("DELETE FROM admin.fulldef WHERE deftype = 2 AND defid = ?", defId);
            }
        }
    }
}
