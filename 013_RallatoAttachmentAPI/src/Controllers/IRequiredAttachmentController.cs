using System;
using System.Collections.Generic;
using Pelnero.Common.Entities;

namespace Rallato.AttachmentAPI.Controllers
{
    public interface IRequiredAttachmentController
    {
        /// <summary>
        /// Allows the user to manage whatever is in the database.
        /// </summary>
        void ManageRequirements();

        /// <summary>
        /// Allows the user to edit the requirement.  Sets the requirement id, claimId, and 
        /// attachement id, so when a required attachment is saved it will update the existing data.
        /// </summary>
        /// <param name="requiredAttachment">The object to edit.</param>
        /// <param name="isMedical">Medical procedures?</param>
        List<RequiredAttachment> EditRequirement(RequiredAttachment requiredAttachment, bool isMedical);

        /// <summary>
        /// Attempts to delete from the db what is in the list.  Will return false if unsuccessful.
        /// </summary>
        /// <param name="deleteUs">The list of exhibits to delete from the database</param>        
        bool DeleteRequirements(List<RequiredAttachment> deleteUs);

        /// <summary>
        /// Returns a dictionary of [category] => List of (description)
        /// 
        /// Many of the procs are selected, but aren't linked to the same
        /// attachment.  Set a flag so we know the same attachment was associated
        /// with more than one procedure.
        /// </summary>        
        IDictionary<string, List<string>> GetClaimRequirementDictionary(int claimId);

        /// <summary>
        /// Composes a string based on the get required dictionary
        /// </summary>
        /// <param name="claimId"></param>
        /// <returns></returns>
        string GetRequirementStringForClaim(int claimId);

        /// <summary>
        /// Will select the payor based on the is medical.  Will return an object containing
        /// a boolean success, payor id, and an 8 digit identifier.  Used when adding and editing
        /// a required attachment.
        /// </summary>        
        Tuple<bool, String, String> SelectPayor(bool isMedical, String payorId);
    }
}
