// Stand-in for the Schick CDR data COM library: the CDR database is the folder that CDR_DATA names, <patient id>\patient.txt (first, last, birth date lines), <patient id>\<study uid>\<image uid>.png with an optional <image uid>.txt (image source, SNOMED codes, acquisition date lines).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Interop.CDRImageProcessLib")]
[assembly: InternalsVisibleTo("Interop.CDRDicom")]

namespace CDRDATALib
{
    public enum SEARCH_LEVEL { SEARCH_LEVEL_PATIENT, SEARCH_LEVEL_STUDY, SEARCH_LEVEL_IMAGE }

    public interface ICDRPatient { string IDNumber { get; set; } string FirstName { get; set; } string LastName { get; set; } DateTime BirthDate { get; set; } bool AddNew(); void Clear(); }
    public interface ICDRStudy { string UID { get; } string ViewSetUID { get; } DateTime Date { get; } }
    public interface ICDRSeries { ICDRStudy GetStudy(); }
    public interface IPicture { int Handle { get; } }
    public interface ICDRImage
    {
        string UID { get; } int ImageSource { get; } DateTime AcqDate { get; } string AnatomicStructure { get; } IPicture Picture { get; }
        bool LoadImageData(); ICDRSeries GetSeries(); ICDRChangeList GetChangeList(); void CopyFrom(ICDRImage source, int flags);
    }
    public interface ICDRImageList { ICDRImage this[int index] { get; } }
    public interface ICDRViewSetItem { string ImageUID { get; } float ViewRectLeft { get; } int ViewRectTop { get; } float ViewRectWidth { get; } int ViewRectHeight { get; } int CaptionHeight { get; } }
    public interface ICDRViewSet { string UID { get; } int Mode { get; } int Count { get; } ICDRViewSetItem this[int index] { get; } bool Load(string viewSetUid); }
    public interface ICDRChangeItem { int ChangeOp { get; } int DataLength { get; } object GetData(); }
    public interface ICDRChangeList { int Count { get; } ICDRChangeItem this[int index] { get; } }
    public interface ICDRDataQuery
    {
        string Patient_IDNumber { get; set; } string Study_UID { get; set; } string Image_UID { get; set; }
        void Clear(); int DoQuery(SEARCH_LEVEL level); int DoQueryWithPatient(ICDRPatient patient, SEARCH_LEVEL level);
        int DoQueryWithStudy(ICDRStudy study, SEARCH_LEVEL level); object GetData(int index);
    }
    public interface ICDRDataFactory { ICDRDataQuery CreateDataQuery(); ICDRPatient CreatePatient(); ICDRViewSet CreateUnassignedViewSet(); }

    public class CDRDataFactoryClass : ICDRDataFactory
    {
        public ICDRDataQuery CreateDataQuery() => new DataQuery();
        public ICDRPatient CreatePatient() => new CdrPatient();
        public ICDRViewSet CreateUnassignedViewSet() => new ViewSet();
    }

    internal static class Store
    {
        public static string Root => Environment.GetEnvironmentVariable("CDR_DATA") ?? throw new InvalidOperationException("CDR_DATA names no CDR database folder.");
        public static IEnumerable<string> Patients => Directory.GetDirectories(Root).OrderBy(d => d);
        public static IEnumerable<string> Studies(string patient) => Directory.GetDirectories(patient).OrderBy(d => d);
        public static IEnumerable<string> Images(string study) => Directory.GetFiles(study, "*.png").OrderBy(f => f);
        public static string Name(string path) => Path.GetFileNameWithoutExtension(path);
    }

    internal class CdrPatient : ICDRPatient
    {
        public string IDNumber { get; set; } public string FirstName { get; set; } public string LastName { get; set; } public DateTime BirthDate { get; set; }
        public void Clear() { IDNumber = FirstName = LastName = null; BirthDate = default(DateTime); }
        public bool AddNew()
        {
            string folder = Path.Combine(Store.Root, IDNumber ?? "");
            if (string.IsNullOrEmpty(IDNumber) || Directory.Exists(folder)) return false;
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, "patient.txt"), new[] { FirstName, LastName, BirthDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) });
            return true;
        }
        internal static CdrPatient Read(string folder)
        {
            string[] lines = File.Exists(Path.Combine(folder, "patient.txt")) ? File.ReadAllLines(Path.Combine(folder, "patient.txt")) : new string[0];
            return new CdrPatient { IDNumber = Store.Name(folder), FirstName = lines.ElementAtOrDefault(0), LastName = lines.ElementAtOrDefault(1),
                BirthDate = DateTime.TryParse(lines.ElementAtOrDefault(2), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d) ? d : default(DateTime) };
        }
    }

    internal class Study : ICDRStudy
    {
        public string Folder;
        public string UID => Store.Name(Folder);
        public string ViewSetUID => Folder;
        public DateTime Date => Directory.GetCreationTime(Folder);
    }

    internal class Series : ICDRSeries { public Study Study; public ICDRStudy GetStudy() => Study; }

    internal class Picture : IPicture { public int Handle { get; set; } }

    internal class Image : ICDRImage
    {
        public string File;
        private Bitmap _bitmap;
        string[] Info => System.IO.File.Exists(Path.ChangeExtension(File, ".txt")) ? System.IO.File.ReadAllLines(Path.ChangeExtension(File, ".txt")) : new string[0];
        public string UID => Store.Name(File);
        public int ImageSource => int.TryParse(Info.ElementAtOrDefault(0), out int s) ? s : 0;
        public string AnatomicStructure => Info.ElementAtOrDefault(1);
        public DateTime AcqDate => DateTime.TryParse(Info.ElementAtOrDefault(2), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d) ? d : System.IO.File.GetLastWriteTime(File);
        public IPicture Picture => new Picture { Handle = _bitmap.GetHbitmap().ToInt32() };
        internal Bitmap Bitmap => _bitmap;
        public bool LoadImageData()
        {
            if (!System.IO.File.Exists(File)) return false;
            using (var stream = new MemoryStream(System.IO.File.ReadAllBytes(File))) _bitmap = new Bitmap(new Bitmap(stream));
            return true;
        }
        public ICDRSeries GetSeries() => new Series { Study = new Study { Folder = Path.GetDirectoryName(File) } };
        public ICDRChangeList GetChangeList() => new ChangeList();
        public void CopyFrom(ICDRImage source, int flags) => _bitmap = new Bitmap(((Image) source).Bitmap);
        internal void Apply(Func<Bitmap, Bitmap> change) => _bitmap = change(_bitmap);
    }

    /// <summary>No adjustments are stored with the stand-in's images.</summary>
    internal class ChangeList : ICDRChangeList
    {
        public int Count => 0;
        public ICDRChangeItem this[int index] => throw new IndexOutOfRangeException();
    }

    /// <summary>A study's view set: its images side by side in one row of a 1024 wide layout.</summary>
    internal class ViewSet : ICDRViewSet
    {
        private string[] _images = new string[0];
        public string UID { get; private set; }
        public int Mode => 0;
        public int Count => _images.Length;
        public ICDRViewSetItem this[int index] => new ViewSetItem { ImageUID = Store.Name(_images[index - 1]), ViewRectLeft = (index - 1) * 1024f / Count, ViewRectWidth = 1024f / Count };
        public bool Load(string viewSetUid)
        {
            if (!Directory.Exists(viewSetUid)) return false;
            UID = viewSetUid;
            _images = Store.Images(viewSetUid).ToArray();
            return true;
        }
    }

    internal class ViewSetItem : ICDRViewSetItem
    {
        public string ImageUID { get; set; } public float ViewRectLeft { get; set; } public float ViewRectWidth { get; set; }
        public int ViewRectTop => 130; public int ViewRectHeight => 768; public int CaptionHeight => 0;
    }

    internal class DataQuery : ICDRDataQuery
    {
        private List<object> _results = new List<object>();
        public string Patient_IDNumber { get; set; } public string Study_UID { get; set; } public string Image_UID { get; set; }
        public void Clear() { Patient_IDNumber = Study_UID = Image_UID = null; _results.Clear(); }
        public object GetData(int index) => _results[index - 1];
        public int DoQuery(SEARCH_LEVEL level) => Run(level, Store.Patients.Where(p => Patient_IDNumber == null || Store.Name(p) == Patient_IDNumber));
        public int DoQueryWithPatient(ICDRPatient patient, SEARCH_LEVEL level) => Run(level, Store.Patients.Where(p => Store.Name(p) == patient?.IDNumber));
        public int DoQueryWithStudy(ICDRStudy study, SEARCH_LEVEL level)
        {
            _results = Store.Images(((Study) study).Folder).Where(i => Image_UID == null || Store.Name(i) == Image_UID).Select(i => (object) new Image { File = i }).ToList();
            return _results.Count;
        }
        private int Run(SEARCH_LEVEL level, IEnumerable<string> patients)
        {
            var studies = patients.SelectMany(Store.Studies).Where(s => Study_UID == null || Store.Name(s) == Study_UID);
            _results = level == SEARCH_LEVEL.SEARCH_LEVEL_PATIENT ? patients.Select(p => (object) CdrPatient.Read(p)).ToList()
                : level == SEARCH_LEVEL.SEARCH_LEVEL_IMAGE ? studies.SelectMany(Store.Images).Where(i => Image_UID == null || Store.Name(i) == Image_UID).Select(i => (object) new Image { File = i }).ToList()
                : studies.Select(s => (object) new Study { Folder = s }).ToList();
            return _results.Count;
        }
    }
}
