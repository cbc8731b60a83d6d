/*
 * Maps RecallPending rows keyed by recall type id and patient id, with a filter on provid. It
 * joins the patient and two candidate recall types: one on the row's own patient id and one on
 * patient id 0. Type picks the first of these that is present.
 */
using System;
using Rallato.Persist;
using Rallato.POAssist.Repository;

namespace Rallato.Office.API.InactivateProvider.Models
{
   [TableMapping("RecallPending")]
   [DefineFilter(ProviderIdFilter, "provid = ?", "@providerId")]
   public class RecallPending: PersistData
   {
      #region --- Constants --------------------------------------------

      public const string ProviderIdFilter = "ProviderIdFilter";
      
      #endregion

      #region --- Fields -----------------------------------------------

      private int _patientId;
      private int _recallTypeId;
      private string _providerId;
      private DateTime _dueDate;

      #endregion

      #region --- Properties -------------------------------------------

      /// <summary>
      /// Constant 0 used as the patient-id side of the DefaultType join, so that join matches a
      /// recall type whose patid is 0.
      /// </summary>
      public int PatientIdForDefaultType => 0;

      #endregion
      
      #region --- Properties -------------------------------------------

      [ColumnMapping( "recallid" )]
      [KeyColumn]
      public int RecallTypeId
      {
         get => this._recallTypeId; 
         set => SetValue( ref this._recallTypeId, value ); 
      }

      [ColumnMapping( "patid" )]
      [KeyColumn]
      public int PatientId
      {
         get => this._patientId;
         set => SetValue( ref this._patientId, value );
      }

      [ColumnMapping( "provid" )]
      public string ProviderId
      {
         get => this._providerId;
         set => SetValue( ref this._providerId, value );
      }

      [ColumnMapping( "duedate" )]
      public DateTime DueDate
      {
         get => this._dueDate;
         set => SetValue( ref this._dueDate, value );
      }

      /// <summary>
      /// Returns CustomType when the join filled it, otherwise DefaultType; null when neither was
      /// found.
      /// </summary>
      public RecallType Type => CustomType ?? DefaultType;

      /// <summary>
      /// Joins on both RecallTypeId and this row's PatientId.
      /// </summary>
      [ JoinEntityOn( nameof( RecallTypeId ), nameof( PatientId ) ) ]
      public RecallType CustomType { get; set; }
      
      [ JoinEntityOn( nameof( RecallTypeId ), nameof( PatientIdForDefaultType ) ) ]
      public RecallType DefaultType { get; set; }
      
      /// <summary>
      /// Joins on PatientId alone.
      /// </summary>
      [ JoinEntityOn( nameof( PatientId ) ) ]
      public Patient Patient { get; set; }

      #endregion
   }
}
