/*
 * Holds a fixed, in-memory table of electronic claim attachment types, each with an X12 id, a
 * two-character identifier, a description, a claim restrictor (medical, dental, both or undefined)
 * and a count type. The table is built once, on the first LoadAll call, into a static list that
 * every later call shares. The dental and medical lists and the id lookup all filter that list.
 * The id constructor copies a cached entry into a new instance. GetRemappedId chooses which
 * attachment id to use when an attachment moves between a dental and a medical claim.
 */
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Claims;
namespace Rallato.PORep.Claims
{
    public class ElectronicAttachmentTypeRecord : IElectronicAttachmentType, IX12AttachmentData
    {
        //  For Medical/Dental Claims
        public const byte SUPPORT_FOR_CLAIM_INDEX = 13;

        /// <summary>
        /// Shared by every caller and built only once. LoadAll(false) and LoadById hand out this
        /// list and its entries themselves, so treat them as read-only.
        /// </summary>
        private static List<ElectronicAttachmentTypeRecord> _cache;

        /// <summary>
        /// Used by the object initializers in LoadAll. All fields stay at their defaults, so X12Id
        /// is 0 and IsValid returns false until they are set.
        /// </summary>
        public ElectronicAttachmentTypeRecord()
        {
        }

        /// <summary>
        /// Copies X12Id, restrictor, identifier and description from the cached entry; CountType is
        /// not copied and stays at its default. The byte X12Id is compared with the short defId as
        /// ints, so a negative id or one above 255 matches nothing.
        /// </summary>
        public ElectronicAttachmentTypeRecord(short defId)
        {
            var t = LoadById(defId);
            // Null when no table entry has this id; the new instance then keeps X12Id 0 and reads
            // as invalid.
            if (t != null)
            {
                X12Id = t.X12Id;
                X12ClaimRestrictor = t.X12ClaimRestrictor;
                X12Identifier = t.X12Identifier;
                Description = t.Description;
            }
        }

        /// <summary>
        /// X12Id 0 covers both the "&lt;Not for Claim&gt;" placeholder and an instance whose id
        /// lookup failed, so both return false.
        /// </summary>
        public bool IsValid()
        {
            return X12Id != 0;
        }

        #region IX12AttachmentData Members

        public byte X12Id { get; set; }
        public EX12AttachmentClaimRestrictor X12ClaimRestrictor { get; set; }
        public string X12Identifier { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Every entry uses OtherAttach except Radiology Films (X12Id 16), which uses OralImage.
        /// </summary>
        public EAttachmentCountType CountType { get; set; }

        #endregion

        /// <summary>
        /// The entries are in X12Id order from 0 to 18. With the placeholder kept, the list index
        /// equals the X12Id (index 13 is "Support Data for Claim").
        /// </summary>
        public static List<ElectronicAttachmentTypeRecord> LoadAll(bool excludeZeroPlaceHolder)
        {
            // Lazy one-time build. Later calls reuse the same list and never reload it.
            if (_cache == null)
            {
                _cache = new List<ElectronicAttachmentTypeRecord>
                             {
                                 new ElectronicAttachmentTypeRecord
                                     {
                                         // Its restrictor is Undefined, so the dental and medical
                                         // filters would leave it out even without
                                         // excludeZeroPlaceHolder.
                                         X12Id = 0,
                                         X12ClaimRestrictor = EX12AttachmentClaimRestrictor.Undefined,
                                         X12Identifier = "00",
                                         Description = "<Not for Claim>",
                                         CountType = EAttachmentCountType.OtherAttach
                                     },
                                 new ElectronicAttachmentTypeRecord
                                     {
                                         X12Id = 1,
                                         X12ClaimRestrictor = EX12AttachmentClaimRestrictor.Medical,
                                         X12Identifier = "77",
                                         Description = "Support Data for Verification",
                                         CountType = EAttachmentCountType.OtherAttach
                                     },
                                 new ElectronicAttachmentTypeRecord
                                     {
                                         X12Id = 2,
                                         X12ClaimRestrictor = EX12AttachmentClaimRestrictor.Medical,
                                         X12Identifier = "AS",
                                         Description = "Admission Summary",
                                         CountType = EAttachmentCountType.OtherAttach
                                     },
                                 new ElectronicAttachmentTypeRecord
                                     {
                                         X12Id = 3,
                                         X12ClaimRestrictor = EX12AttachmentClaimRestrictor.Medical,
                                         X12Identifier = "B2",
                                         Description = "Prescription",
                                         CountType = EAttachmentCountType.OtherAttach
                                     },
                                 new ElectronicAttachmentTypeRecord
                                     {
                                         X12Id = 4,
                                         X12ClaimRestrictor = EX12AttachmentClaimRestrictor.Medical,
                                         X12Identifier = "B3",
                                         Description = "Physician Order",
                                         CountType = EAttachmentCountType.OtherAttach
                                     },
                                 new ElectronicAttachmentTypeRecord
                                     {
                                         X12Id = 5,
                                         X12ClaimRestrictor = EX12AttachmentClaimRestrictor.DentalOrMedical,
                                         X12Identifier = "B4",
                                         Description = "Referral Form",
                                         CountType = EAttachmentCountType.OtherAttach
                                     },
                                 new ElectronicAttachmentTypeRecord
                                     {
                                         X12Id = 6,
                                         X12ClaimRestrictor = EX12AttachmentClaimRestrictor.Medical,
                                         X12Identifier = "CT",
                                         Description = "Certification",
                                         CountType = EAttachmentCountType.OtherAttach
                                     },
                                 new ElectronicAttachmentTypeRecord
                                     {
                                         X12Id = 7,
                                         X12ClaimRestrictor = EX12AttachmentClaimRestrictor.DentalOrMedical,
                                         X12Identifier = "DA",
                                         Description = "Dental Models",
                                         CountType = EAttachmentCountType.OtherAttach
                                     },
                                 new ElectronicAttachmentTypeRecord
                                     {
                                         X12Id = 8,
                                         X12ClaimRestrictor = EX12AttachmentClaimRestrictor.DentalOrMedical,
                                         X12Identifier = "DG",
                                         Description = "Diagnostic Report",
                                         CountType = EAttachmentCountType.OtherAttach
                                     },
                                 new ElectronicAttachmentTypeRecord
                                     {
                                         X12Id = 9,
                                         X12ClaimRestrictor = EX12AttachmentClaimRestrictor.Medical,
                                         X12Identifier = "DS",
                                         Description = "Discharge Summary",
                                         CountType = EAttachmentCountType.OtherAttach
                                     },
                                 new ElectronicAttachmentTypeRecord
                                     {
                                         X12Id = 10,
                                         X12ClaimRestrictor = EX12AttachmentClaimRestrictor.DentalOrMedical,
                                         X12Identifier = "EB",
                                         Description = "Explanation of Benefits",
                                         CountType = EAttachmentCountType.OtherAttach
                                     },
                                 new ElectronicAttachmentTypeRecord
                                     {
                                         X12Id = 11,
                                         X12ClaimRestrictor = EX12AttachmentClaimRestrictor.Medical,
                                         X12Identifier = "MT",
                                         Description = "Models",
                                         CountType = EAttachmentCountType.OtherAttach
                                     },
                                 new ElectronicAttachmentTypeRecord
                                     {
                                         X12Id = 12,
                                         X12ClaimRestrictor = EX12AttachmentClaimRestrictor.DentalOrMedical,
                                         X12Identifier = "OB",
                                         Description = "Operative Note",
                                         CountType = EAttachmentCountType.OtherAttach
                                     },

                                 new ElectronicAttachmentTypeRecord
                                     {
                                         X12Id = SUPPORT_FOR_CLAIM_INDEX, // Support data for claim hardcoded to 13 here
                                         X12ClaimRestrictor = EX12AttachmentClaimRestrictor.DentalOrMedical,
                                         X12Identifier = "OZ",
                                         Description = "Support Data for Claim",
                                         CountType = EAttachmentCountType.OtherAttach
                                     },
                                 new ElectronicAttachmentTypeRecord
                                     {
                                         X12Id = 14,
                                         X12ClaimRestrictor = EX12AttachmentClaimRestrictor.Dental,
                                         X12Identifier = "P6",
                                         Description = "Periodontal Charts",
                                         CountType = EAttachmentCountType.OtherAttach
                                     },
                                 new ElectronicAttachmentTypeRecord
                                     {
                                         X12Id = 15,
                                         X12ClaimRestrictor = EX12AttachmentClaimRestrictor.Medical,
                                         X12Identifier = "PO",
                                         Description = "Prosthetics or Orthotic Certification",
                                         CountType = EAttachmentCountType.OtherAttach
                                     },
                                 new ElectronicAttachmentTypeRecord
                                     {
                                         X12Id = 16,
                                         X12ClaimRestrictor = EX12AttachmentClaimRestrictor.DentalOrMedical,
                                         X12Identifier = "RB",
                                         Description = "Radiology Films",
                                         CountType = EAttachmentCountType.OralImage
                                     },
                                 new ElectronicAttachmentTypeRecord
                                     {
                                         X12Id = 17,
                                         X12ClaimRestrictor = EX12AttachmentClaimRestrictor.DentalOrMedical,
                                         X12Identifier = "RR",
                                         Description = "Radiology Reports",
                                         CountType = EAttachmentCountType.OtherAttach
                                     },
                                 new ElectronicAttachmentTypeRecord
                                     {
                                         X12Id = 18,
                                         X12ClaimRestrictor = EX12AttachmentClaimRestrictor.Medical,
                                         X12Identifier = "RT",
                                         Description = "Report of Tests and Analysis Report",
                                         CountType = EAttachmentCountType.OtherAttach
                                     },
                             };
            }

            // Excluding the placeholder yields a new 18-entry list (ids 1 to 18). Keeping it
            // returns the shared 19-entry list itself.
            return excludeZeroPlaceHolder ? _cache.Where(r => r.X12Id != 0).ToList() : _cache;
        }

        /// <summary>
        /// Dental-only and both-kind entries: Periodontal Charts plus eight shared types, 9 entries
        /// in a new list.
        /// </summary>
        public static List<ElectronicAttachmentTypeRecord> LoadAllDental()
        {
            return LoadAll(true)
                .Where(x => x.X12ClaimRestrictor == EX12AttachmentClaimRestrictor.Dental ||
                            x.X12ClaimRestrictor == EX12AttachmentClaimRestrictor.DentalOrMedical).ToList();
        }

        /// <summary>
        /// Medical-only and both-kind entries: nine medical-only plus eight shared types, 17
        /// entries in a new list.
        /// </summary>
        public static List<ElectronicAttachmentTypeRecord> LoadAllMedical()
        {
            return LoadAll(true)
                .Where(x => x.X12ClaimRestrictor == EX12AttachmentClaimRestrictor.Medical ||
                            x.X12ClaimRestrictor == EX12AttachmentClaimRestrictor.DentalOrMedical).ToList();
        }

        /// <summary>
        /// Searches the list that includes the placeholder, so id 0 returns the "&lt;Not for
        /// Claim&gt;" entry. An unknown id returns null. A match is the shared cached instance, not
        /// a copy.
        /// </summary>
        public static ElectronicAttachmentTypeRecord LoadById(short defId)
        {
            return LoadAll(false).Find(x => x.X12Id == defId);
        }

        /// <summary>
        /// Example: Periodontal Charts (14, Dental) going from a dental to a medical claim returns
        /// 13. Prescription (3, Medical) going from a medical to a dental claim also returns 13.
        /// Referral Form (5, DentalOrMedical) keeps 5 in either direction. The direction is decided
        /// only by the IsDental/IsMedical results for the two insurance types.
        /// </summary>
        public byte GetRemappedId(EClaimInsType sourceInsType, EClaimInsType destInsType)
        {
            if (sourceInsType.IsDental() && destInsType.IsMedical()) //Source file is dent; destination claim is med so only support_for_claim will work
            {
                if (X12ClaimRestrictor == EX12AttachmentClaimRestrictor.Dental)
                {
                    return 13;
                }
            }
            else if (sourceInsType.IsMedical() && destInsType.IsDental())//Source file is med; destination claim is dent so only support_for_claim dent will work
            {
                if (X12ClaimRestrictor == EX12AttachmentClaimRestrictor.Medical)
                {
                    return 13;
                }
            }
            // Reached for DentalOrMedical and Undefined types, for restrictors that already suit
            // the destination, and when the insurance types do not cross between dental and
            // medical.
            return X12Id;
        }
    }
}
