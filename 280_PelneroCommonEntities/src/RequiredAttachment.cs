/*
 * Holds a required attachment entry with its code, description and payor, and tracks edits through
 * IsChanged. The flag starts from the constructor argument (false by default); the first
 * assignment to AdaCode or Description only stores the value, and each later assignment recomputes
 * IsChanged from that single comparison, so the last property set decides the flag.
 */
namespace Pelnero.Common.Entities
{
    public class RequiredAttachment
    {
        private string _adaCode;
        private string _description;

        /// <summary>
        /// Sets 'IsChanged' to false.
        /// </summary>
        public RequiredAttachment()
        {
            IsChanged = false;
        }

        /// <summary>
        /// Sets 'IsChanged' to 'forceIsChanged' value.
        /// </summary>
        public RequiredAttachment(bool forceIsChanged)
        {
            IsChanged = forceIsChanged;
        }

        public int DbId { get; set; }
        public string PayorId { get; set; }

        public string AdaCode
        {
            get
            {
                return _adaCode;
            }
            set
            {
                //_adaCode == null indicates the instance was created and no initial value set
                if (_adaCode != null)
                {
                    // True only when both codes are non-null and differ after region trimming: in
                    // Australia "D0120" and "E0120" both trim to "0120" and count as unchanged; a
                    // null new value gives false.
                    IsChanged = AreAdaCodesEqual(_adaCode, value);
                }
                _adaCode = value;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                //_description == null indicates the instance was created and no initial value set
                if (_description != null)
                {
                    IsChanged = !Rallato.Common.Helpers.StringHelpers.EqualsOrdinal(_description, value);
                }
                _description = value;
            }
        }

        public string PayorDescription { get; set; }
        public bool IsMedical { get; set; }
        public bool IsCustom { get; set; }

        public string CustomCheckmark
        {
            get
            {
                // Returns a fixed glyph for custom entries and an empty string otherwise.
                if (IsCustom == false)
                    return string.Empty;

                return "\u2714";
            }
        }

        public bool IsChanged { get; private set; }

        private static string TrimAdaCode(string adaCode, Rallato.Common.EBusinessRuleRegion region)
        {
            // Only Australian codes longer than four characters lose their first character; "0120"
            // or any non-Australian code is returned as is. A null code would throw here, which is
            // why AreAdaCodesEqual checks both for null before trimming.
            if (adaCode.Length > 4 && region == Rallato.Common.EBusinessRuleRegion.Australia)
                return adaCode.Substring(1);

            return adaCode;
        }

        private static bool AreAdaCodesEqual(string adaCodeA, string adaCodeB)
        {
            var region = Rallato.Common.BussinessRegionGetter.BusinessRuleRegion;
            return adaCodeA != null &&
                adaCodeB != null && !Rallato.Common.Helpers.StringHelpers.EqualsOrdinal(TrimAdaCode(adaCodeA, region), TrimAdaCode(adaCodeB, region));
        }
    }
}
