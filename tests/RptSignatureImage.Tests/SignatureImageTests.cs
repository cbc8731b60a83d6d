using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using Rallato.Common;
using Rallato.Common.Documents;
using Rallato.Common.Reports;
using Rallato.ReportBase;
using Xunit;

namespace RptSignatureImage.Tests
{
    /// <summary>The Document Center's print data, as it hands it to the report engine.</summary>
    class SigImageList : IDocSigImageList
    {
        public string DefaultPrinterName { get; set; } = "PDF";
        public int NumberOfCopies { get; set; } = 1;
        public bool Collate { get; set; }
        public bool ShowPrintDialog { get; set; }
        public int PageNumberStart { get; set; } = 7;
        public EDCPrinterPageLayoutSettings PageLayoutSetting { get; set; } = EDCPrinterPageLayoutSettings.OneThirdPage;
        public bool IncludeFooters { get { return true; } }
        public List<ISigImage> ISigImageList { get; } = new List<ISigImage>();
    }

    class Sig : ISigImage
    {
        public string SigDescription { get { return "Consent form"; } }
        public string SigNote { get { return "signed at desk"; } }
        public ESignatureDataType SigDataType { get { return ESignatureDataType.Bitmap; } }
        public byte[] SigImage { get { return new byte[] { 1, 2, 3 }; } }
        public int SigImageHeight { get { return 1; } }
        public int SigImageWidth { get { return 3; } }
        public string SigName { get { return "Ann Smith"; } }
        public DateTime SigDate { get { return new DateTime(2026, 6, 1); } }
        public List<Image> ImageArray { get; } = new List<Image> { new Bitmap(100, 50) };
        public List<DateTime> DateArray { get; } = new List<DateTime> { new DateTime(2026, 6, 2) };
        public List<string> FieldNameArray { get; } = new List<string> { "Tooth" };
        public List<string> FieldValueArray { get; } = new List<string>();
    }

    public class SignatureImageTests
    {
        static IBaseReport Load()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports", "RptSignatureImage.dll");
            return (IBaseReport)Activator.CreateInstance(Assembly.LoadFrom(path).GetType("RptSignatureImage.SignatureImage"));
        }

        [Fact]
        public void SignatureAndImagesAreFormattedForTheReport()
        {
            var list = new SigImageList();
            list.ISigImageList.Add(new Sig());
            IBaseReport report = Load();
            Assert.True(report.VerifyExeData(list));
            Assert.Equal(System.Windows.Forms.DialogResult.OK, report.RunDialog(report.GetDataForTheDialog()));
            Assert.Equal(EReportStatus.DataGathered, report.GatherReportData(report.GetDataForGathering()));
            Assert.Equal(EReportStatus.DataFormated, report.FormatData(report.GetDataForFormatting()));

            object formatter = report.GetFormattedData();
            var data = (DataSet)formatter.GetType().GetProperty("SigImageDataSet").GetValue(formatter);
            Assert.Equal(true, data.Tables["MainData"].Rows[0]["threeImagePage"]);
            DataRow sig = data.Tables["Signature"].Rows[0];
            Assert.Equal("Note: signed at desk", sig["Note"]);
            Assert.Equal(7, sig["DocumentID"]);
            DataRow image = data.Tables["Images"].Rows[0];
            Assert.Equal(1, image["ImageID"]);
            Assert.Equal("Tooth: ", image["Field2"]);
            Assert.Equal(string.Empty, image["Field2Value"]);
            using (var png = new Bitmap(new MemoryStream((byte[])image["DocImage"])))
                Assert.Equal(new Size(1306, 1272), png.Size);
        }

        [Fact]
        public void DataOfAnotherKindIsNotPrinted()
        {
            Assert.False(Load().VerifyExeData("not a signature list"));
        }
    }
}
