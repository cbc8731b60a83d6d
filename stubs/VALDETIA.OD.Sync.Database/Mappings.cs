// Stand-in for VALDETIA's sync database library: the rows that tie VALDETIA's labs, cases, specialists and referrals to OpenDental's records.
using OpenDentBusiness;
using System;
using System.Linq;

namespace VALDETIA.OD.Sync
{
    public static class Domains
    {
        /// <summary>
        /// The key of the VALDETIA domain, added on first use.
        /// </summary>
        public static long FromDomain(string domain)
        {
            Db.NonQ("INSERT IGNORE INTO valdetia_domain (Domain) VALUES (@p0)", domain);
            return Db.Query(r => Db.Long(r, 0), "SELECT DomainNum FROM valdetia_domain WHERE Domain = @p0", domain).Single();
        }
    }

    public static class Laboratories
    {
        public static Laboratory GetOneVALDETIA(string domain, int labId) =>
            Db.Query(r => new Laboratory { LaboratoryNum = Db.Long(r, 0) },
                "SELECT l.LaboratoryNum FROM valdetia_laboratory v JOIN valdetia_domain d ON d.DomainNum = v.DomainNum " +
                "JOIN laboratory l ON l.LaboratoryNum = v.LaboratoryNum WHERE d.Domain = @p0 AND v.LabId = @p1", domain, labId).FirstOrDefault();
    }

    public static class Referrals
    {
        public static Referral GetOneVALDETIA(string domain, int specialistId, int providerId) =>
            Db.Query(r => new Referral { ReferralNum = Db.Long(r, 0) },
                "SELECT f.ReferralNum FROM valdetia_referral v JOIN valdetia_domain d ON d.DomainNum = v.DomainNum " +
                "JOIN referral f ON f.ReferralNum = v.ReferralNum WHERE d.Domain = @p0 AND v.SpecialistId = @p1 AND v.ProviderId = @p2",
                domain, specialistId, providerId).FirstOrDefault();
    }

    public class LabCase
    {
        public long LabCaseNum { get; set; }
        public long VALDETIADomain { get; set; }
        public int VALDETIALab { get; set; }
        public int VALDETIAId { get; set; }
    }

    public static class LabCases
    {
        public static LabCase GetOneVALDETIA(string domain, int labId, int caseId) =>
            Db.Query(r => new LabCase { LabCaseNum = Db.Long(r, 0), VALDETIADomain = Db.Long(r, 1), VALDETIALab = labId, VALDETIAId = caseId },
                "SELECT v.LabCaseNum, v.DomainNum FROM valdetia_labcase v JOIN valdetia_domain d ON d.DomainNum = v.DomainNum " +
                "WHERE d.Domain = @p0 AND v.LabId = @p1 AND v.CaseId = @p2", domain, labId, caseId).FirstOrDefault();

        public static void Insert(LabCase labCase) =>
            Db.NonQ("INSERT INTO valdetia_labcase (LabCaseNum, DomainNum, LabId, CaseId) VALUES (@p0, @p1, @p2, @p3)",
                labCase.LabCaseNum, labCase.VALDETIADomain, labCase.VALDETIALab, labCase.VALDETIAId);
    }

    public class RefAttach
    {
        public long RefAttachNum { get; set; }
        public long VALDETIADomain { get; set; }
        public int VALDETIAId { get; set; }
        public int VALDETIAPracticeId { get; set; }
        public int VALDETIASpecialistId { get; set; }

        /// <summary>
        /// The OpenDental status of the same name (any case); None for another status.
        /// </summary>
        public static ReferralToStatus VALDETIAToOpenDentalStatus(string status) =>
            Enum.TryParse(status?.Replace("_", ""), true, out ReferralToStatus result) ? result : ReferralToStatus.None;
    }

    public static class RefAttaches
    {
        public static RefAttach GetOneVALDETIA(string domain, int id, int practiceId, int specialistId) =>
            Db.Query(r => new RefAttach { RefAttachNum = Db.Long(r, 0), VALDETIADomain = Db.Long(r, 1), VALDETIAId = id, VALDETIAPracticeId = practiceId, VALDETIASpecialistId = specialistId },
                "SELECT v.RefAttachNum, v.DomainNum FROM valdetia_refattach v JOIN valdetia_domain d ON d.DomainNum = v.DomainNum " +
                "WHERE d.Domain = @p0 AND v.VALDETIAId = @p1 AND v.PracticeId = @p2 AND v.SpecialistId = @p3", domain, id, practiceId, specialistId).FirstOrDefault();

        public static void Insert(RefAttach refAttach) =>
            Db.NonQ("INSERT INTO valdetia_refattach (RefAttachNum, DomainNum, VALDETIAId, PracticeId, SpecialistId) VALUES (@p0, @p1, @p2, @p3, @p4)",
                refAttach.RefAttachNum, refAttach.VALDETIADomain, refAttach.VALDETIAId, refAttach.VALDETIAPracticeId, refAttach.VALDETIASpecialistId);
    }
}
