using Rallato.Persist;

namespace Rallato.Office.API.InactivateProvider.Models
{
	/// <summary>
	/// The subset of practice's preferrences responding to the task of changing
	/// the administrative or/and HIPAA contacts.
	/// </summary>
	[TableMapping("Rsc")]
	[ConstantColumnParameter("RscType", (byte)0)]
	public class Practice: PersistData
   {
      #region --- Fields -----------------------------------------------
      
      /// <summary>
      /// The first value assigned to each contact is remembered so RestoreInitialContactsData can
      /// undo later changes.
      /// </summary>
      private string _initialAdministrativeContactId;
      private string _initialHipaaOfficerId;
      private string _administrativeContactId;
      private string _hipaaOfficerId;
      
      #endregion
      
      #region --- Properties -------------------------------------------

      /// <summary>
      /// The Medicaid field holds the practice's administrative contact.
      /// </summary>
      [ColumnMapping("Medicaid")]
      public virtual string AdministrativeContactId
      {
	      get => _administrativeContactId;
	      set
	      {
		      // Only the first assignment is captured; if that first value is null, a later
		      // assignment becomes the initial one instead.
		      if( _initialAdministrativeContactId == null )
			      _initialAdministrativeContactId = value;

		      SetValue( ref _administrativeContactId, value );
	      }
      }

      /// <summary>
      /// The DrugId column holds the HIPAA officer contact.
      /// </summary>
      [ColumnMapping("DrugId")]
      public virtual string HipaaOfficerId
      {
	      get => _hipaaOfficerId;
	      set
	      {
            if( _initialHipaaOfficerId == null )
			      _initialHipaaOfficerId = value;

		      SetValue( ref _hipaaOfficerId, value );
	      }
      }

      #endregion

      #region --- Methods ----------------------------------------------
      
      /// <summary>Restore the administrative contact and HIPAA contact practice preferences.</summary>
      public void RestoreInitialContactsData()
      {
         // The values pass back through the setters, so SetValue records them as ordinary
         // assignments.
         AdministrativeContactId = _initialAdministrativeContactId;
         HipaaOfficerId = _initialHipaaOfficerId;
      }
      
      #endregion
   }
}
