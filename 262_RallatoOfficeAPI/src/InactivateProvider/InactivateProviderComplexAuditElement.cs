/*
 * Builds the audit record for a provider inactivation as a root element of type
 * AuditTypeInactivateProvider, holding sections created on demand. Each section property creates
 * its section on first read, adds it to the root with AddElement and caches it in a field. Later
 * reads therefore return the same object, and a section that is never read never enters the log.
 * Besides the sections, a header line carries the two provider ids, and AddSubSectionElement adds
 * bare numbered markers.
 */
using AuditProvider.Base;
using Rallato.Common;
using Rallato.Office.API.InactivateProvider.AuditSections;

namespace Rallato.Office.API.InactivateProvider
{
    /// <summary>
    /// AuditRootElementBase supplies the Header property and AddElement used throughout.
    /// </summary>
    public class InactivateProviderComplexAuditElement : AuditRootElementBase, IInactivateProviderAuditLog
    {
        /// <summary>
        /// Each backing field stays null until its property is first read; null means that section
        /// has not been added to the root.
        /// </summary>
        private ContinuingCarePendingSection _continuingCarePendingSection;
        private ContinuingCareDefaultSection _continuingCareDefaultSection;
        private AuditSortedComplexElement _continuingCareTypeSection;
        private PatientProvidersSection _patientProvidersSection;
        private PatientTotalsSection _patientTotalsSection;
        private DefaultInsuranceClaimSection _defaultInsuranceClaimSection;
        private OffsettingAdjustmentsSection _offsettingAdjustmentsSection;
        private AppointmentsSection _appointmentsSection;
        private FutureDuePayPlansSection _futureDuePayPlansSection;
        private TreatmentPlannedProceduresSection _treatmentPlannedProceduresSection;

        /// <summary>
        /// The base constructor receives the audit type that marks this entry as an inactivation.
        /// </summary>
        public InactivateProviderComplexAuditElement() : base(EAuditType.AuditTypeInactivateProvider)
        {
        }

        public TreatmentPlannedProceduresSection TreatmentPlannedProceduresSection
        {
            get
            {
                // Creation and AddElement happen together inside the null check, so each section
                // is added to the root once however often it is read; the order of first reads
                // decides the order in which sections are added.
                if (_treatmentPlannedProceduresSection == null)
                {
                    _treatmentPlannedProceduresSection = new TreatmentPlannedProceduresSection();
                    AddElement(_treatmentPlannedProceduresSection);
                }
                return _treatmentPlannedProceduresSection;
            }
        }

        public PatientProvidersSection PatientProvidersSection
        {
            get
            {
                if (_patientProvidersSection == null)
                {
                    _patientProvidersSection = new PatientProvidersSection();
                    AddElement(_patientProvidersSection);
                }
                return _patientProvidersSection;
            }
        }

        public ContinuingCarePendingSection ContinuingCarePendingSection
        {
            get
            {
                if (_continuingCarePendingSection == null)
                {
                    _continuingCarePendingSection = new ContinuingCarePendingSection();
                    AddElement(_continuingCarePendingSection);
                }
                return _continuingCarePendingSection;
            }
        }

        public ContinuingCareDefaultSection ContinuingCareDefaultSection
        {
            get
            {
                if (_continuingCareDefaultSection == null)
                {
                    _continuingCareDefaultSection = new ContinuingCareDefaultSection();
                    AddElement(_continuingCareDefaultSection);
                }
                return _continuingCareDefaultSection;
            }
        }

        /// <summary>
        /// Unlike the other sections this one has no class of its own: it is a generic sorted
        /// element framed by header and footer markers.
        /// </summary>
        public AuditSortedComplexElement ContinuingCareTypesSection
        {
            get
            {
                if (_continuingCareTypeSection == null)
                {
                    // The format wraps the enum's integer value in angle brackets, so a value of 7
                    // would give <7> followed by a newline; the footer uses the Footer value the
                    // same way.
                    _continuingCareTypeSection = new AuditSortedComplexElement()
                    {
                        Header = new SimpleAuditElement("<{0}>\n", (int)EAuditDataSubType.ContinuingCareTypes),
                        Footer = new SimpleAuditElement("<{0}>\n", (int)EAuditDataSubType.Footer),
                    };
                    AddElement(_continuingCareTypeSection);
                }
                return _continuingCareTypeSection;
            }
        }

        public PatientTotalsSection PatientTotalsSection
        {
            get
            {
                if (_patientTotalsSection == null)
                {
                    _patientTotalsSection = new PatientTotalsSection();
                    AddElement(_patientTotalsSection);
                }
                return _patientTotalsSection;
            }
        }

        public DefaultInsuranceClaimSection DefaultInsuranceClaimSection
        {
            get
            {
                if (_defaultInsuranceClaimSection == null)
                {
                    _defaultInsuranceClaimSection = new DefaultInsuranceClaimSection();
                    AddElement(_defaultInsuranceClaimSection);
                }
                return _defaultInsuranceClaimSection;
            }
        }

        public OffsettingAdjustmentsSection OffsettingAdjustmentsSection
        {
            get
            {
                if (_offsettingAdjustmentsSection == null)
                {
                    _offsettingAdjustmentsSection = new OffsettingAdjustmentsSection();
                    AddElement(_offsettingAdjustmentsSection);
                }
                return _offsettingAdjustmentsSection;
            }
        }

        public AppointmentsSection AppointmentsSection
        {
            get
            {
                if (_appointmentsSection == null)
                {
                    _appointmentsSection = new AppointmentsSection();
                    AddElement(_appointmentsSection);
                }
                return _appointmentsSection;
            }
        }

        public FutureDuePayPlansSection FutureDuePayPlansSection
        {
            get
            {
                if (_futureDuePayPlansSection == null)
                {
                    // Same lazy pattern written as one statement: the field is assigned and that
                    // new value is what AddElement receives.
                    AddElement(_futureDuePayPlansSection = new FutureDuePayPlansSection());
                }

                return _futureDuePayPlansSection;
            }
        }
        /// <summary>
        /// Replaces any earlier header rather than adding another; the two ids are written back to
        /// back with no separator, so P1 and P2 give P1P2 followed by a newline.
        /// </summary>
        public virtual IAuditElement SetHeaderElement(string providerId, string replacementProviderId)
        {
            Header = new SimpleAuditElement("{0}{1}\n", providerId, replacementProviderId);
            return Header;
        }

        /// <summary>
        /// Not cached: every call adds a new marker to the root, so two calls with the same type
        /// give two markers.
        /// </summary>
        public virtual IAuditElement AddSubSectionElement(EAuditDataSubType type)
        {
            var temp = new SimpleAuditElement("<{0}>\n", (int)type);
            AddElement(temp);
            return temp;
        }
    }

    public interface IInactivateProviderAuditLog : Rallato.Common.IAuditLogEntry
    {
        ContinuingCarePendingSection ContinuingCarePendingSection { get; }
        ContinuingCareDefaultSection ContinuingCareDefaultSection { get; }
        AuditSortedComplexElement ContinuingCareTypesSection { get; }
        PatientProvidersSection PatientProvidersSection { get; }
        PatientTotalsSection PatientTotalsSection { get; }
        DefaultInsuranceClaimSection DefaultInsuranceClaimSection { get; }
        OffsettingAdjustmentsSection OffsettingAdjustmentsSection { get; }
        AppointmentsSection AppointmentsSection { get; }
        FutureDuePayPlansSection FutureDuePayPlansSection { get; }
        TreatmentPlannedProceduresSection TreatmentPlannedProceduresSection { get; }
        IAuditElement SetHeaderElement(string providerId, string replacementProviderId);
        IAuditElement AddSubSectionElement(EAuditDataSubType type);
    }


}
