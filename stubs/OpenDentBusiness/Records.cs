// Stand-in for OpenDentBusiness's records and their table classes (called members only), over OpenDental's tables.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace OpenDentBusiness
{
    public class Userod
    {
    }

    public class Userods
    {
        /// <summary>
        /// The user named Admin, or null when there is none.
        /// </summary>
        public static Userod GetAdminUser() =>
            Db.Query(r => new Userod(),
                "SELECT UserNum FROM userod WHERE UserName = @p0 ORDER BY UserNum LIMIT 1", "Admin").FirstOrDefault();
    }

    public class Security
    {
        public static Userod CurUser { get; set; }
    }

    public class Patient
    {
        public long PatNum;
    }

    public class Patients
    {
        public static Patient GetPat(long patNum) =>
            Db.Query(r => new Patient { PatNum = Db.Long(r, 0) },
                "SELECT PatNum FROM patient WHERE PatNum = @p0", patNum).FirstOrDefault();
    }

    public class Provider
    {
        public long ProvNum;
        public string Abbr;
    }

    public class Providers
    {
        public static List<Provider> GetAll() =>
            Db.Query(r => new Provider { ProvNum = Db.Long(r, 0), Abbr = Db.Text(r, 1) }, "SELECT ProvNum, Abbr FROM provider ORDER BY ProvNum");
    }

    public class Appointment
    {
        public long AptNum;
        public long PatNum;
        public DateTime AptDateTime;
    }

    public class Appointments
    {
        private static Appointment Read(System.Data.IDataRecord r) =>
            new Appointment { AptNum = Db.Long(r, 0), PatNum = Db.Long(r, 1), AptDateTime = Db.Date(r, 2) };

        public static Appointment[] GetForPat(long patNum) =>
            Db.Query(Read, "SELECT AptNum, PatNum, AptDateTime FROM appointment WHERE PatNum = @p0 ORDER BY AptDateTime", patNum).ToArray();

        /// <summary>
        /// The appointments from the first day through the whole last day.
        /// </summary>
        public static List<Appointment> GetForPeriodList(DateTime dateStart, DateTime dateEnd) =>
            Db.Query(Read, "SELECT AptNum, PatNum, AptDateTime FROM appointment WHERE AptDateTime >= @p0 AND AptDateTime < @p1 ORDER BY AptDateTime",
                dateStart.Date, dateEnd.Date.AddDays(1));
    }

    public class Laboratory
    {
        public long LaboratoryNum;
    }

    public class LabCase
    {
        public long LabCaseNum;
        public long PatNum;
        public long LaboratoryNum;
        public long AptNum;
        public long ProvNum;
        public DateTime DateTimeCreated;
        public DateTime DateTimeSent;
        public string Instructions;
    }

    public class LabCases
    {
        public static LabCase GetOne(long labCaseNum) =>
            Db.Query(r => new LabCase
            {
                LabCaseNum = Db.Long(r, 0), PatNum = Db.Long(r, 1), LaboratoryNum = Db.Long(r, 2), AptNum = Db.Long(r, 3),
                ProvNum = Db.Long(r, 4), DateTimeCreated = Db.Date(r, 5), DateTimeSent = Db.Date(r, 6), Instructions = Db.Text(r, 7)
            }, "SELECT LabCaseNum, PatNum, LaboratoryNum, AptNum, ProvNum, DateTimeCreated, DateTimeSent, Instructions FROM labcase WHERE LabCaseNum = @p0",
                labCaseNum).FirstOrDefault();

        public static long Insert(LabCase labCase)
        {
            labCase.LabCaseNum = Db.NonQ("INSERT INTO labcase (PatNum, LaboratoryNum, AptNum, ProvNum, DateTimeCreated, DateTimeSent, Instructions) " +
                "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)", labCase.PatNum, labCase.LaboratoryNum, labCase.AptNum, labCase.ProvNum,
                labCase.DateTimeCreated, labCase.DateTimeSent, labCase.Instructions);
            return labCase.LabCaseNum;
        }

        public static void Update(LabCase labCase)
        {
            Db.NonQ("UPDATE labcase SET PatNum = @p0, LaboratoryNum = @p1, AptNum = @p2, ProvNum = @p3, DateTimeCreated = @p4, DateTimeSent = @p5, " +
                "Instructions = @p6 WHERE LabCaseNum = @p7", labCase.PatNum, labCase.LaboratoryNum, labCase.AptNum, labCase.ProvNum,
                labCase.DateTimeCreated, labCase.DateTimeSent, labCase.Instructions, labCase.LabCaseNum);
        }
    }

    public class Referral
    {
        public long ReferralNum;
    }

    public enum ReferralType
    {
        RefTo
    }

    public enum ReferralToStatus
    {
        None,
        Declined,
        Scheduled,
        Consulted,
        InTreatment,
        Complete
    }

    public class RefAttach
    {
        public long RefAttachNum;
        public long ReferralNum;
        public long PatNum;
        public DateTime RefDate;
        public ReferralType RefType;
        public ReferralToStatus RefToStatus;
        public string Note;
    }

    public class RefAttaches
    {
        public static long Insert(RefAttach refAttach)
        {
            refAttach.RefAttachNum = Db.NonQ("INSERT INTO refattach (ReferralNum, PatNum, RefDate, RefType, RefToStatus, Note) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                refAttach.ReferralNum, refAttach.PatNum, refAttach.RefDate.Date, (int)refAttach.RefType, (int)refAttach.RefToStatus, refAttach.Note);
            return refAttach.RefAttachNum;
        }
    }

    public class Document
    {
        public long DocNum;
        public long PatNum;
        public string FileName;
    }

    public class Documents
    {
        public static Document[] GetAllWithPat(long patNum) =>
            Db.Query(r => new Document { DocNum = Db.Long(r, 0), PatNum = Db.Long(r, 1), FileName = Db.Text(r, 2) },
                "SELECT DocNum, PatNum, FileName FROM document WHERE PatNum = @p0 ORDER BY DocNum", patNum).ToArray();

        /// <summary>
        /// The file under the images folder (preference DocPath), in the patient's folder named by PatNum; null for an
        /// unknown document.
        /// </summary>
        public static string GetPath(long docNum)
        {
            var doc = Db.Query(r => new Document { PatNum = Db.Long(r, 0), FileName = Db.Text(r, 1) },
                "SELECT PatNum, FileName FROM document WHERE DocNum = @p0", docNum).FirstOrDefault();
            if (doc == null)
                return null;
            string docPath = Db.Query(r => Db.Text(r, 0), "SELECT ValueString FROM preference WHERE PrefName = @p0", "DocPath").FirstOrDefault() ?? "";
            return Path.Combine(docPath, doc.PatNum.ToString(), doc.FileName);
        }
    }
}
