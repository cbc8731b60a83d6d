using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Windows.Forms;
using Img.Image;
using Microsoft.Win32;
using Rallato.Common.Broker;
using Rallato.Common.Helpers;
using Rallato.Common.Mouth;
using Rallato.Common.PartnerComponents;
using Rallato.POAssist;
using Rallato.POAssist.DTOObjects;
using Rallato.Shared;
using Rallato.Shared.Nondb;
using Xunit;

/// <summary>
/// What the suite's install and the practice database hold for the imaging module: imaging
/// installed (version 5.0), and one patient with a provider. Removed again afterwards.
/// </summary>
public class ImagingInstall : IDisposable
{
    private const string Dsn = "DSN=c-treeACE ODBC Driver";
    public readonly int PatientId = 900000 + new Random().Next(90000);
    public readonly string ProviderId = "P" + new Random().Next(100000);

    private readonly string _oldExePath = RegFuncs.GetAppSettingsString("GENERAL", "ExePath", null);

    public ImagingInstall()
    {
        // The suite's folder, as its install records it: these tests' own.
        RegFuncs.WriteAppSettings("GENERAL", "ExePath", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/");
        RegFuncs.WriteAppSettings("GENERAL", "DXIMAGE", 1);
        RegFuncs.WriteAppSettings("IMAGE", "VERSION", "5.0");
        Sql("INSERT INTO admin.patient (patid, lastname, firstname, mi, ssn) VALUES (?, 'Imaging', 'Ida', 'q', '123-45-6789')", PatientId);
        Sql("INSERT INTO admin.v_patient (patient_guid, patient_id, provider_id) VALUES (?, ?, ?)", "guid-" + PatientId, PatientId, ProviderId);
        Sql("INSERT INTO admin.v_provider (provider_id, last_name, first_name, mi) VALUES (?, 'Lee', 'Ann', 'M')", ProviderId);
        // The host window that the module is started in.
        Assert.True(RallatoImage.Service.InitImage(new Control()));
    }

    public void Dispose()
    {
        Sql("DELETE FROM admin.patient WHERE patid = ?", PatientId);
        Sql("DELETE FROM admin.v_patient WHERE patient_id = ?", PatientId);
        Sql("DELETE FROM admin.v_provider WHERE provider_id = ?", ProviderId);
        const string root = "Software\\Pelnero Dental Systems, Inc.\\Pelnero\\";
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(root + "GENERAL", true)) key?.DeleteValue("DXIMAGE", false);
        if (_oldExePath == null)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(root + "GENERAL", true)) key?.DeleteValue("ExePath", false);
        }
        else
            RegFuncs.WriteAppSettings("GENERAL", "ExePath", _oldExePath);
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(root + "IMAGE", true)) key?.DeleteValue("VERSION", false);
    }

    private static void Sql(string sql, params object[] values)
    {
        using (var connection = new OdbcConnection(Dsn))
        using (var command = new OdbcCommand(sql, connection))
        {
            foreach (object value in values)
                command.Parameters.AddWithValue("?", value);
            connection.Open();
            command.ExecuteNonQuery();
        }
    }
}

public class ImgImageTests : IClassFixture<ImagingInstall>
{
    private readonly ImagingInstall _install;

    public ImgImageTests(ImagingInstall install) { _install = install; }

    private class PracticeBroker : StandardBroker { }

    /// <summary>The practice holds its partner components for as long as it runs.</summary>
    private static readonly List<object> HeldComponents = new List<object>();

    /// <summary>A broker that answers the given keys' queries and records each request.</summary>
    private static PracticeBroker Broker(List<string> requests, params KeyValuePair<string, Func<object[], object[]>>[] answers)
    {
        var broker = new PracticeBroker();
        foreach (var answer in answers)
        {
            string[] keyOperation = answer.Key.Split('/');
            broker.RegisterNewSubscription(keyOperation[0], keyOperation[1], (key, operation, items) =>
            {
                requests.Add(key + "/" + operation);
                var result = new BrokerRequestResult();
                foreach (object data in answer.Value(items))
                    result.AddResult(EBrokerRequestResult.Success, data);
                return result;
            });
        }
        return broker;
    }

    private static KeyValuePair<string, Func<object[], object[]>> Answer(string keyOperation, Func<object[], object[]> data)
    {
        return new KeyValuePair<string, Func<object[], object[]>>(keyOperation, data);
    }

    private class ChartEngine : IChartEngine
    {
        public event EventHandler AfterPaintEvent;
        public event SelectionChangedHandler SelectionChanged;
        public EToothPosition[] SelectedToothPositions { get; set; } = new EToothPosition[0];
        public bool SelectionEnabled { get; set; }
        public EEngineFlavor EngineMode { get; set; }
        public bool ToBitmap(System.Drawing.Bitmap bmp) { return false; }
        public ToothIcons[] Icons;
        public void SetToothIcons(ToothIcons[] icons) { Icons = icons; }
        public void Select(params EToothPosition[] positions) { SelectedToothPositions = positions; SelectionChanged(positions); }
    }

    /// <summary>Runs the call, closing each message box it shows; gives the boxes' texts.</summary>
    private static List<string> ClosingMessageBoxes(Action call)
    {
        var texts = new List<string>();
        using (var timer = new Timer { Interval = 200 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    texts.Add(string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)) + " " + form.Text);
                    form.Close();
                }
            };
            timer.Start();
            call();
        }
        return texts;
    }

    [Fact]
    public void AttachingAsksTheBrokerForTargetPatientAndEarlierAttachmentsBeforeTheModulesDialog()
    {
        var requests = new List<string>();
        PracticeBroker broker = Broker(requests,
            Answer("TargetData/Query", items => new object[] { new AttachmentTargetDataDTO().ToXML() }),
            Answer("Patient/Query", items => new object[] { new PatientDTO { PatientId = _install.PatientId }.ToXML() }),
            Answer("Attachment/Query", items => new object[] { new ImageAttachmentProvider.AttachDetail { AttachmentKey = "7", AttachmentSource = (string)items[0] }.ToXML() }),
            Answer("Attachment/Add", items => new object[0]),
            Answer("Attachment/Delete", items => new object[0]));

        IAttachmentProvider provider = new ImageAttachmentProvider();
        HeldComponents.Add(provider);
        provider.SetBroker(broker);
        provider.LaunchSelectForm(ESupportedAttachmentFormat.Image);

        // The module's selection dialog (img.dll) answers cancelled here: nothing is added or removed.
        Assert.Equal(new[] { "TargetData/Query", "Patient/Query", "Attachment/Query" }, requests);
        Assert.Equal("B8AA5E9A-0C20-4E29-BD5E-ADD924E53A2D", provider.GUID);
        Assert.Null(provider.GetData("not an id"));
        Assert.Null(provider.GetData("7"));
    }

    [Fact]
    public void AnAutoAttachmentRequestReadsTheTargetsProceduresAndSkipsUnreadableOnes()
    {
        var requests = new List<string>();
        object[] procedures = null;
        PracticeBroker broker = Broker(requests,
            Answer("TargetData/Query", items => new object[] { new AttachmentTargetDataDTO().ToXML() }),
            Answer("Procedure/Query", items => { procedures = items; return new object[] { new ProcedureContainerDTO().ToXML(), "<broken" }; }));

        var provider = new ImageAttachmentProvider();
        HeldComponents.Add(provider);
        provider.SetBroker(broker);
        provider.ProcessAutoAttachmentRequest();

        Assert.Equal(new[] { "TargetData/Query", "Procedure/Query" }, requests);
        Assert.IsType<AttachmentTargetDataDTO>(Assert.Single(procedures));
    }

    [Fact]
    public void EveryToothOfTheChartGetsTheModulesImageStatus()
    {
        RallatoImage image = RallatoImage.Service;
        var patient = new Patient(_install.PatientId);
        Assert.Equal("Ida", patient.FirstName);
        Assert.Equal(_install.ProviderId, patient.PrimaryProviderId);
        int teethSelected = -1;
        RallatoImage.TeethSelectedChangedHandler onTeeth = (o, n) => teethSelected = n;
        image.TeethSelectedChanged += onTeeth;
        var chart = new ChartEngine();
        try
        {
            image.Patient = patient;
            image.Chart = chart;
            chart.Select(EToothPosition.Position3, EToothPosition.Position14);

            Assert.Equal(32, chart.Icons.Length);
            Assert.All(chart.Icons, icons => Assert.Null(icons.MidLeftIcon ?? icons.MidRightIcon));   // no images: no indicator
            Assert.Equal(2, teethSelected);
            Assert.Equal(RallatoImage.ImageToothStatusType.HAS_NONE, image.DoGetToothStatus(3));
        }
        finally
        {
            image.TeethSelectedChanged -= onTeeth;
            image.Chart = null;
            image.Patient = null;
        }
        Assert.Equal(RallatoImage.ImageToothStatusType.HAS_NONE, image.DoGetToothStatus(3));
        Assert.Empty(image.SelectedImagesInfoList);
    }

    [Fact]
    public void AChartSetBeforeAnyPatientAndThenSwappedLeavesTheNewChartDrivingTheSelection()
    {
        RallatoImage image = RallatoImage.Service;
        int teethSelected = -1;
        RallatoImage.TeethSelectedChangedHandler onTeeth = (o, n) => teethSelected = n;
        image.TeethSelectedChanged += onTeeth;
        try
        {
            image.Chart = new ChartEngine();
            var second = new ChartEngine();
            image.Chart = second;
            second.Select(EToothPosition.Position3, EToothPosition.Position14, EToothPosition.Position19);
            Assert.Equal(3, teethSelected);
        }
        finally
        {
            image.TeethSelectedChanged -= onTeeth;
            image.Chart = null;
        }
    }

    [Fact]
    public void TheListDateAndThumbnailSizeGoToTheModuleWhileAPatientsListShows()
    {
        RallatoImage image = RallatoImage.Service;
        try
        {
            image.Patient = new Patient(_install.PatientId);
            Assert.True(image.ImageListVisible);

            image.ImageListDate = new DateTime(2023, 6, 15);
            image.ThumbnailSize = RallatoImage.ThumbnailSizeType.LargeThumbnail;

            Assert.Equal(new DateTime(2023, 6, 15), image.ImageListDate);
            Assert.Equal(RallatoImage.ThumbnailSizeType.LargeThumbnail, image.ThumbnailSize);
        }
        finally
        {
            image.Patient = null;
        }
        Assert.False(image.ImageListVisible);
        Assert.Equal(DateTime.MinValue, image.ImageListDate);
    }

    [Fact]
    public void LaunchingGuruStopsAtItsMissingNativeInterface()
    {
        RallatoImage image = RallatoImage.Service;
        image.Patient = new Patient(_install.PatientId);
        try
        {
            // Guru.dll is installed beside the suite, its MedVisorInterface.dll is not: "Please install Guru".
            Assert.True(System.IO.File.Exists(RegFuncs.GetPelneroExePath() + "Guru.dll"));
            List<string> shown = ClosingMessageBoxes(() => image.LaunchGuruWithSelectedPatientAndImages(IntPtr.Zero));
            Assert.Equal(new[] { "OK Pelnero Dental Systems" }, shown);
        }
        finally
        {
            image.Patient = null;
        }
    }

    [Fact]
    public void ThePatientsKeptImagesAnswerTheChartTheListsAndTheAttachmentDialog()
    {
        // The module's images of the patient: an x-ray of tooth 3, a camera image of tooth 14, and a file that is no image.
        string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "img" + _install.PatientId);
        string patientFolder = System.IO.Path.Combine(folder, _install.PatientId.ToString());
        System.IO.Directory.CreateDirectory(patientFolder);
        System.IO.File.WriteAllBytes(System.IO.Path.Combine(patientFolder, "8101_3_3.jpg"), new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
        System.IO.File.WriteAllBytes(System.IO.Path.Combine(patientFolder, "8102_1_14.jpg"), new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
        System.IO.File.WriteAllText(System.IO.Path.Combine(patientFolder, "notes.txt"), "not an image");
        RegFuncs.WriteAppSettings("Image", "ImagePath", folder);
        RallatoImage image = RallatoImage.Service;
        try
        {
            image.Patient = new Patient(_install.PatientId);
            Assert.Equal(RallatoImage.ImageToothStatusType.HAS_XRAY, image.DoGetToothStatus(3));
            Assert.Equal(RallatoImage.ImageToothStatusType.HAS_INTRAORAL, image.DoGetToothStatus(14));
            Assert.Equal(RallatoImage.ImageToothStatusType.HAS_NONE, image.DoGetToothStatus(5));
            var xrays = image.GetImagesForTeethInfoList(new[] { "3" });
            Assert.Equal(new[] { 8101 }, xrays.Cast<RallatoImage.ImageInfo>().Select(i => i.Id));
            Assert.Equal(2, image.SelectedImagesInfoList.Count);

            // The acquire request is recorded with its patient and teeth (there is no device).
            image.DoAcquireDigitalXray(new[] { "3", "4" });
            Assert.Contains("AcquireXray patient " + _install.PatientId + " provider " + _install.ProviderId + " teeth 3-4",
                System.IO.File.ReadAllText(System.IO.Path.Combine(folder, "img_calls.log")));

            // The attachment dialog chooses the patient's images, which are added.
            var requests = new List<string>();
            var added = new List<object>();
            PracticeBroker broker = Broker(requests,
                Answer("TargetData/Query", items => new object[] { new AttachmentTargetDataDTO().ToXML() }),
                Answer("Patient/Query", items => new object[] { new PatientDTO { PatientId = _install.PatientId }.ToXML() }),
                Answer("Attachment/Query", items => new object[0]),
                Answer("Attachment/Add", items => { added.AddRange(items); return new object[0]; }));
            var provider = new ImageAttachmentProvider();
            HeldComponents.Add(provider);
            provider.SetBroker(broker);
            provider.LaunchSelectForm(ESupportedAttachmentFormat.Image);
            Assert.Contains("Attachment/Add", requests);
            // The images were taken today (their files' time), not in year 1.
            Assert.Contains(added, a => ((string)a).Contains("Acquired: " + DateTime.Today.ToShortDateString()));
        }
        finally
        {
            image.Patient = null;
            RegFuncs.DeleteRegistryObject("Image", "ImagePath");
            System.IO.Directory.Delete(folder, true);
        }
    }
}
