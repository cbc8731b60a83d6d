using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivino.Core;
using Pelnero.Common.Entities;
using Pelnero.DataAccess.Faircom;
using Rallato.AttachmentAPI.Business;
using Rallato.AttachmentAPI.Business.RequiredClaimAttachments;
using Rallato.AttachmentAPI.Controllers;
using Rallato.AttachmentAPI.Manager;
using Rallato.AttachmentAPI.UI;
using Rallato.Common.Broker;
using Rallato.Common.Claims;
using Rallato.Common.PartnerComponents;
using Rallato.POAssist.DTOObjects;
using Xunit;

/// <summary>
/// 013's jobs as their host joins them: 278's interop (ManageAttachmentsForm.Launch's broker and view model, DoAutoCreate,
/// the requirement controller) with 077's factories set as its IocContainer sets them.
/// </summary>
public class AttachmentJobTests : IClassFixture<AttachmentFixture>, IDisposable
{
    private readonly AttachmentFixture db;

    private class Factory<T> : IFactory<T>
    {
        private readonly Func<T> make;
        public Factory(Func<T> make) { this.make = make; }
        public T Make() => make();
    }

    /// <summary>
    /// A scanner partner component: its image for any key, and on an auto-attach request one radiology film of the
    /// claim's target data. Instances reach the broker as its loader puts them, from just behind the
    /// partner components' signature check (which refuses every unsigned assembly here).
    /// </summary>
    private class ScannerSource : IAttachmentProvider
    {
        private IStandardBroker broker;
        public string Title => "Scanner";
        public string GUID => "5C0A77E1-0013-4000-8000-000000000001";
        public void SetBroker(IStandardBroker b) { broker = b; }
        public void LaunchSelectForm(ESupportedAttachmentFormat formatFlags) { }
        public object GetData(string key) => new Bitmap(1600, 800);
        public void ProcessAutoAttachmentRequest()
        {
            var target = AttachmentTargetDataDTO.FromXML((string)broker.MakeRequest(this, "TargetData", "Query").Results[0].Data);
            broker.MakeRequest(this, "Attachment", "Add", new EAttachmentData { AttachmentSource = GUID, AttachmentKey = "bw-" + target.TargetData.EntityId, X12Id = RadiologyFilms, Description = "Bitewings" });
        }
    }

    /// <summary>The VALDETIA partner component's source, as the loader caches it.</summary>
    private class ValdetiaSource : ScannerSource, IAttachmentProvider
    {
        public new string GUID => "BD11DFB7-F2C7-4AB0-B21F-6495315E055A";
    }

    /// <summary>X12 "RB", Radiology Films: counted as an oral image.</summary>
    private const byte RadiologyFilms = 16;

    public AttachmentJobTests(AttachmentFixture db)
    {
        this.db = db;
        RequiredAttachmentController.Factory = new Factory<IRequiredAttachmentController>(() => new RequiredAttachmentController(null));
        InsurancePayorController.Factory = new Factory<IInsurancePayorController>(() => new InsurancePayorController(null));
    }

    private static List<IAttachmentProvider> LoadedProviders =>
        (List<IAttachmentProvider>)typeof(AttachmentBroker).GetField("_attachmentProviders", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    public void Dispose()
    {
        LoadedProviders.Clear();
    }

    private AttachmentBroker BrokerWithScanner()
    {
        var broker = new AttachmentBroker(ElectronicAttachmentTarget.Claim, db.ClaimId);
        var scanner = new ScannerSource();
        LoadedProviders.Add(scanner);
        scanner.SetBroker(broker);
        return broker;
    }

    private int Rows(int claimId) => Convert.ToInt32(db.Scalar("SELECT COUNT(*) FROM admin.eattach WHERE targettype = 1 AND targetid = ?", claimId));

    /// <summary>Runs the action on the first form of type T that opens, from the dialog's own message loop.</summary>
    private static void WhenShown<T>(Action<T> act) where T : Form
    {
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
            if (form == null)
                return;
            timer.Stop();
            timer.Dispose();
            act(form);
        };
        timer.Start();
    }

    private static TControl Field<TControl>(object owner, string name) =>
        (TControl)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

    [Fact]
    public void ManagesANonElectronicAttachmentOfTheClaimAndRefusesItsDuplicate()
    {
        var broker = new AttachmentBroker(ElectronicAttachmentTarget.Claim, db.ClaimId);
        var model = new ManageAttachmentViewModel(broker);
        // The window lists what GetAttachments gives when it opens, then what OnAdded and OnDeleted tell.
        var shown = new List<IAttachmentDisplayInfo>(model.GetAttachments());
        model.OnAdded += shown.Add;
        model.OnDeleted += a => shown.Remove(a);
        Assert.Empty(shown);
        Assert.Equal(Color.Red, model.AttachmentForeColor);

        var letter = new NonElectronicAttachment { AttachmentSource = NonElectronicAttachmentProvider.NonElectronicGuid, AttachmentKey = "letter", Description = "Narrative letter",
            NonElectronicTransCode = ENonElectronicTransmissonCode.ByFax, ControlNumber = "FX-1", AttachmentAcquireDate = DateTime.Today };
        Assert.True(broker.MakeRequest(this, "NonElectronicAttachment", "Add", letter).Success);
        Assert.False(broker.MakeRequest(this, "NonElectronicAttachment", "Add", letter).Success);

        var listed = Assert.Single(shown);
        Assert.Equal("Narrative letter", listed.Description);
        Assert.Equal("FX-1", ((INonElectornicData)listed.RawData).ControlNumber);
        Assert.Equal(1, Rows(db.ClaimId));

        model.SubmitRemoveAttachmentRequest(listed);
        Assert.Empty(shown);
        Assert.Empty(model.GetAttachments());
        Assert.Equal(0, Rows(db.ClaimId));
    }

    [Fact]
    public void StoresAProvidersImageInTheClaimsDocumentAndExportsIt()
    {
        var broker = BrokerWithScanner();
        var scan = new EAttachmentData { AttachmentSource = "5C0A77E1-0013-4000-8000-000000000001", AttachmentKey = "pano", X12Id = RadiologyFilms, Description = "Panoramic" };
        Assert.True(broker.MakeRequest(this, "Attachment", "Add", scan).Success);

        var stored = Assert.Single(new ManageAttachmentViewModel(broker).GetAttachments());
        Assert.Equal("Scanner", stored.SourceName);
        using (var image = (Image)broker.MakeRequest(this, "Attachment", "GetData", stored.RawData).Results[0].Data)
            Assert.Equal(new Size(1200, 600), image.Size);
        Assert.True((double)broker.MakeRequest(this, "Attachment", "GetSize").Results[0].Data > 0);

        string folder = Path.Combine(Path.GetTempPath(), "attach-" + db.ClaimId);
        broker.ExportAttachmentFiles(folder);
        Assert.Single(Directory.GetFiles(folder));
        Directory.Delete(folder, true);

        Assert.True(broker.DeleteAttachmentsForTarget());
        Assert.Equal(0, Rows(db.ClaimId));
        Assert.Equal(0.0, (double)broker.MakeRequest(this, "Attachment", "GetSize").Results[0].Data);
    }

    [Fact]
    public void TheVALDETIASourceIsOfferedForRegularClaimsOnly()
    {
        LoadedProviders.Add(new ValdetiaSource());
        Assert.Single(new AttachmentBroker(ElectronicAttachmentTarget.Claim, db.ClaimId).GetAttachmentSources());
        Assert.Empty(new AttachmentBroker(ElectronicAttachmentTarget.VALDETIA_Claim, db.ClaimId).GetAttachmentSources());
    }

    [Fact]
    public void TheRequirementsBoxKeepsItsTextWhenDeleteIsPressed()
    {
        using (var form = new Form())
        {
            var control = new DisplayClaimAttachRequirementsControl { Requirements = "D2150 requires X-RAY" };
            form.Controls.Add(control);
            form.Show();
            var box = Field<TextBox>(control, "_textBox");
            box.Focus();
            box.Select(0, 0);
            // The Delete key as the window receives it.
            var keyDown = Message.Create(box.Handle, 0x0100, (IntPtr)(int)Keys.Delete, IntPtr.Zero);
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { keyDown });
            Assert.Equal("D2150 requires X-RAY", box.Text);
        }
    }

    [Fact]
    public void AutoAttachCollectsTheSourcesAttachmentsAndCountsThemOnTheClaim()
    {
        var broker = BrokerWithScanner();
        broker.DoAutoCreate();

        Assert.Equal(1, Rows(db.ClaimId));
        object radiographs = db.Scalar("SELECT i.numoralimags FROM admin.claim c JOIN admin.claiminfo i ON i.claiminfid = c.claiminfid WHERE c.claimid = ?", db.ClaimId);
        Assert.Equal(1, Convert.ToInt32(radiographs));
        broker.DeleteAttachmentsForTarget();
    }

    [Fact]
    public void ShowsThePayersRequirementsForTheClaimsProcedures()
    {
        Assert.Equal("D2150 requires the following attachments: X-RAY", RequiredAttachmentController.Factory.Make().GetRequirementStringForClaim(db.ClaimId));

        var broker = new AttachmentBroker(ElectronicAttachmentTarget.Claim, db.ClaimId);
        Assert.Equal("D2150 requires the following attachments: X-RAY", new ManageAttachmentViewModel(broker).ReqClaimAttachText);
        var target = AttachmentTargetDataDTO.FromXML((string)broker.MakeRequest(this, "TargetData", "Query").Results[0].Data);
        Assert.Contains(target.EntityIndentifiers, e => e.EntityType == "REQUIREMENT" && e.EntityId == "D2150" && e.EnityInfo == "X-RAY");
        Assert.Contains(target.EntityIndentifiers, e => e.EntityType == "PATIENT" && e.EntityId == db.PatientGuid);
    }

    /// <summary>The user's part in the add-requirements window: the payer, one row, the code and requirement, OK.</summary>
    private class UserAddsRequirement : IAddOrEditAttachmentRequirmentView
    {
        private readonly string payorId, code;
        public bool OkEnabledWithoutCode;
        public UserAddsRequirement(string payorId, string code) { this.payorId = payorId; this.code = code; }
        public void ExecuteOrInvoke(Action method) => method();
        public void View(IAddOrEditAttachmentRequirmentViewModel vm)
        {
            vm.SelectedPayor = vm.Payors.First(p => p.PayorId == payorId);
            vm.AddRequirement();
            OkEnabledWithoutCode = vm.OkEnabled;
            vm.Requirements[0].AdaCode = code;
            vm.Requirements[0].Description = "Narrative";
            vm.UpdateOkEnabled();
            if (vm.OkEnabled)
                vm.DialogResult = DialogResult.OK;
        }
    }

    [Fact]
    public void DefinesANewRequirementForThePayer()
    {
        db.Sql("INSERT INTO admin.inspayor (payorid, payorname, ismedical, isdefault, sourceofpayment) VALUES (?, 'Delta Dental', false, false, 'CI')", db.PayorId);
        var user = new UserAddsRequirement(db.PayorId, "D0120");
        var saved = new EditRequiredAttachmentsUseCase(user, new InsuranceDao(), new RequiredAttachmentsDao()).Execute(null, false);

        Assert.False(user.OkEnabledWithoutCode);
        Assert.Equal("D0120", Assert.Single(saved).AdaCode);
        Assert.Equal("D0120 requires the following attachments: Narrative" + Environment.NewLine + "D2150 requires the following attachments: X-RAY",
            RequiredAttachmentController.Factory.Make().GetRequirementStringForClaim(db.ClaimId));
        db.Sql("DELETE FROM admin.reqclaimattach WHERE payorid = ? AND adacode = 'D0120'", db.PayorId);
    }

    [Fact]
    public void SelectsThePayerChosenInThePayorWindowAndKeepsTheOldOneOnCancel()
    {
        db.Sql("INSERT INTO admin.inspayor (payorid, payorname, ismedical, isdefault, sourceofpayment) VALUES (?, 'Delta Dental', false, false, 'CI')", db.PayorId + "S");
        WhenShown<SelectPayorForm>(form =>
        {
            var list = Field<Rallato.Controls.Welvavel.ObjectListView>(form, "welvavelControl");
            // The user's click on the payer's row: the row is selected and the list tells of it.
            list.SelectedObject = list.Objects.Cast<Payor>().First(p => p.PayorId == db.PayorId + "S");
            typeof(ListView).GetMethod("OnSelectedIndexChanged", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(EventArgs) }, null).Invoke(list, new object[] { EventArgs.Empty });
            // Mono's Binding does not follow INotifyPropertyChanged: OK reads the view model's Valid again, as it does on Windows.
            Field<Button>(form, "buttonOK").DataBindings["Enabled"].ReadValue();
            Field<Button>(form, "buttonOK").PerformClick();
            if (form.Visible)
                Field<Button>(form, "buttonCancel").PerformClick();
        });
        var chosen = RequiredAttachmentController.Factory.Make().SelectPayor(false, "OLD");
        Assert.Equal(Tuple.Create(true, db.PayorId + "S", "CI"), chosen);

        WhenShown<SelectPayorForm>(form => Field<Button>(form, "buttonCancel").PerformClick());
        Assert.Equal(Tuple.Create(false, "OLD", "CI"), RequiredAttachmentController.Factory.Make().SelectPayor(false, "OLD"));
    }

    [Fact]
    public void TheNonElectronicSourceAddsWhatItsWindowDescribes()
    {
        var broker = new AttachmentBroker(ElectronicAttachmentTarget.Claim, db.ClaimId + 1);
        var source = new NonElectronicAttachmentProvider();
        source.SetBroker(broker);
        WhenShown<NonElectronicAttachmentForm>(form => Field<Button>(form, "_cancelButton").PerformClick());
        source.LaunchSelectForm(ESupportedAttachmentFormat.Image);
        Assert.Equal(0, Rows(db.ClaimId + 1));

        WhenShown<NonElectronicAttachmentForm>(form =>
        {
            Field<TextBox>(form, "_descriptionBox").Text = "Perio charting";
            Field<TextBox>(form, "_controlNumberBox").Text = "M-77";
            Field<Button>(form, "_okButton").PerformClick();
        });
        source.LaunchSelectForm(ESupportedAttachmentFormat.Image);
        Assert.Equal("M-77", db.Scalar("SELECT controlnumber FROM admin.eattach WHERE targetid = ? AND attachmentsource = ? AND description = 'Perio charting'", db.ClaimId + 1, NonElectronicAttachmentProvider.NonElectronicGuid));
    }
}
