/*
 * Opens the picker that matches an attachment entity type and returns the chosen entity, or null
 * when nothing usable was picked. The entity-type overload dispatches to one shared picker form
 * per kind. For carriers, referrals and employers it passes in a new object of the concrete
 * subtype for the picker to fill, and it then checks IsValid. The filter overload wraps it and
 * stores a valid result as the filter's DefaultEntity. Types with no case, such as Unfiled and
 * Invalid, skip the switch and yield null.
 */
namespace Rallato.Document.CommonUtils.HelperForms
{
    // System Namespaces
    #region Using Directives
    using System.Windows.Forms;
    using Rallato.Shared.Forms;
    using Rallato.Shared.Forms.SelectProvider;
    using Rallato.Common.Progress;

    // Rallato Namespaces
    
    using Rallato.POAssist;
    using Rallato.Persist.Core;
    using Rallato.Persist.Common;
    using Rallato.Controls.Core;
    using Rallato.Common.Documents;
    using Rallato.POAssist.Documents;

    #endregion


    /// <summary>
    /// Holds only static methods. Being abstract, it is never instantiated.
    /// </summary>
    public abstract class SelectEntityForm
    {
        #region Public Methods

        /// <summary>
        /// Sets filter.DefaultEntity and returns true only when an entity came back and reports
        /// IsValid. Otherwise the filter is left as it was and the method returns false.
        /// </summary>
        public static bool Launch(ref DocumentFilter filter, EAttachmentEntityType entityType)
        {
            IDocumentAttachmentEntity selectedEntity = Launch(entityType);
            if ( selectedEntity != null && selectedEntity.IsValid)
            {
                    filter.DefaultEntity = selectedEntity;
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null when the user cancels, when the pick fails its IsValid check, or when the
        /// type has no case.
        /// </summary>
        public static IDocumentAttachmentEntity Launch(EAttachmentEntityType entityType)
        {
            IDocumentAttachmentEntity tempEntity = null;

            switch (entityType)
            {
                case EAttachmentEntityType.Patient:

                    // The picker sets select to true only when a patient is chosen, and only then
                    // is tempPatient used.
                    bool select = false;
                    Patient tempPatient = new Patient();
                    SelectPatientForm.Launch(out tempPatient, out select, null);
                    if (select)
                    {
                        tempEntity = tempPatient;
                    }
                    break;

                case EAttachmentEntityType.Provider:
                    // The provider picker returns an ID string. Null, empty or whitespace counts
                    // as no selection; any other value builds a Provider from that ID.
                    string selectProviderID = SelectProviderStaffForm.Launch(EUserFilter.All, false, null, true);
                    if (!string.IsNullOrWhiteSpace(selectProviderID))
                    {
                        tempEntity = new Provider(selectProviderID);
                    }
                    break;

                case EAttachmentEntityType.DentalCarrier:
                case EAttachmentEntityType.MedicalCarrier:
                    // Both carrier kinds share this case. The subtype created here is the one
                    // RangeSetupForm later casts back to.
                    Rallato.POAssist.Insurance.InsuranceCarrier carrier = null;

                    if (entityType == EAttachmentEntityType.DentalCarrier)
                    {
                        carrier = new Rallato.POAssist.Insurance.DentalCarrier();
                    }
                    else
                    {
                        carrier = new Rallato.POAssist.Insurance.MedicalCarrier();
                    }

                    // The picker may replace the object through ref, so IsValid is checked on
                    // whatever it leaves behind.
                    Rallato.Shared.Forms.SelectInsuranceCarrier.Launch(ref carrier);
                    if (carrier.IsValid)
                    {
                        tempEntity = carrier;
                    }
                    else
                    {
                        // Returning here has the same effect as leaving tempEntity null and
                        // breaking.
                        return null;
                    }
                    break;

                case EAttachmentEntityType.Employer:
                
                    Employer tempEmployer = new Employer();
                    Rallato.Shared.Forms.SelectEmployer.Launch(ref tempEmployer);
                    if (tempEmployer.IsValid)
                    {
                        tempEntity = tempEmployer;
                    }
                    else
                    {
                        tempEntity = null;
                    }
                    break;

                case EAttachmentEntityType.ByReferral:
                case EAttachmentEntityType.ToReferral:
                    
                    // Created as ToReferral or ByReferral, matching the requested type, so callers
                    // can cast the result to that subtype.
                    Rallato.POAssist.ReferralEntity tempReferredEntity = null;

                    if (entityType == EAttachmentEntityType.ToReferral)
                    {
                        tempReferredEntity = new ReferredToEntity();
                    }
                    else
                    {
                        tempReferredEntity = new ReferredByOtherEntity();
                    }

                    Rallato.Shared.Forms.SelectReferralEntity.Launch(ref tempReferredEntity , "");
                    if (tempReferredEntity.IsValid)
                    {
                        tempEntity = tempReferredEntity;
                    }
                    else
                    {
                        tempEntity = null;
                    }
                    break;
                    
            }

            return tempEntity;
        }


        #endregion Public Methods
    }
}
