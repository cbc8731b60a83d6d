using Rallato.Persist;
using Rallato.POAssist.Repository;

namespace Rallato.Office.API.InactivateProvider.Models
{
   /// <summary>
   /// Represents a practice's built-in and custom recall types.
   /// </summary>
   [TableMapping("RecallType")]
   [DefineFilter(ProviderIdFilter, "provid = ?", "@providerId")]
   public class RecallType : PersistData
   {
      #region --- Constants --------------------------------------------
      
      /// <summary>
      /// Name passed to the persistence layer to select the "provid = ?" filter declared on this
      /// class; it must match the first DefineFilter argument.
      /// </summary>
      public const string ProviderIdFilter = "ProviderIdFilter";

      #endregion

      #region --- Fields -----------------------------------------------

      private int _patientId;
      private int _id;
      private string _providerId;
      private string _name;

      #endregion

      #region --- Properties -------------------------------------------

      /// <summary>
      /// Gets or sets the database RecType table's key column recallid field value.
      /// </summary>
      [ColumnMapping("recallid")]
      [KeyColumn]
      public int Id
      {
         get => this._id;
         // The third SetValue argument is passed only for the two key columns, which together
         // identify a row.
         set => SetValue( ref this._id, value, true );
      }

      /// <summary>
      /// Gets or sets the database RecType table's key column patid field value.
      /// </summary>
      [ColumnMapping("patid")]
      [KeyColumn]
      public int PatientId
      {
         get => this._patientId;
         set => SetValue(ref this._patientId, value, true);
      }

      /// <summary>
      /// Gets or sets the database RecType table's provid field value.
      /// </summary>
      [ColumnMapping("provid")]
      public string ProviderId
      {
         get => this._providerId;
         set => SetValue( ref this._providerId, value );
      }

      /// <summary>
      /// Gets or sets the database RecType table's name field value.
      /// </summary>
      [ColumnMapping("name")]
      public string Name
      {
         get => this._name;
         set => SetValue(ref this._name, value );
      }

      /// <summary>
      /// Navigate to the related patient.
      /// </summary>
      [JoinEntityOnAttribute(nameof( PatientId ) )]
      public Patient Patient { get; set; }

      #endregion
   }
}
