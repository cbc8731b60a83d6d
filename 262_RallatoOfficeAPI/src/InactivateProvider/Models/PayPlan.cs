using System;
using Rallato.Office.API.InactivateProvider.Data;
using Rallato.Persist;
using Rallato.POAssist.Repository;

namespace Rallato.Office.API.InactivateProvider.Models
{
   /// <summary>
   /// Represents a patient's single payment plan in a practice.
   /// </summary>
   [ TableMapping( "PayPlan" ) ]
   [ DefineFilter( ProviderIdFilter, "provid = ?", "@providerId" ) ]
   [DefineFilter(CompositeKeyFilter, "patid = ? AND guarid = ? AND provid = ?", 
      "@PatientId", "@GuarantorId", "@ProviderId")]
   public class PayPlan : PersistData
   {
      #region --- Constants --------------------------------------------
      
      public const string ProviderIdFilter = "ProviderIdFilter";
      public const string CompositeKeyFilter = "CompositeKeyFilter";
      #endregion

      #region --- Fields -----------------------------------------------

      private int _patientId;
      private int _guarantorId;
      private string _providerId;
      private sbyte _chargesRemaining;
      private decimal _totalAmount;
      private decimal _totalAmountCharged;
      private DateTime _date;
      
      #endregion

      #region --- Properties -------------------------------------------

      /// <summary>
      /// Gets or sets the database PayPlan table's key column patid field value.
      /// </summary>
      [ ColumnMapping( "patid" ) ]
      [ KeyColumn ]
      public int PatientId
      {
         get => this._patientId;
         set => SetValue( ref this._patientId, value );
      }

      /// <summary>
      /// Gets or sets the database PayPlan table's key column guarid field value.
      /// </summary>
      [ ColumnMapping( "guarid" ) ]
      [ KeyColumn ]
      public int GuarantorId
      {
         get => this._guarantorId;
         set => SetValue( ref this._guarantorId, value );
      }

      /// <summary>
      /// Gets or sets the database PayPlan table's key column provid field value.
      /// </summary>
      [ ColumnMapping( "provid" ) ]
      [ KeyColumn ]
      public string ProviderId
      {
         get => this._providerId;
         set => SetValue( ref this._providerId, value );
      }

      /// <summary>
      /// Gets or sets the database PayPlan table's payplandate field value.
      /// </summary>
      [ ColumnMapping( "payplandate" ) ]
      public DateTime Date
      {
         get => this._date;
         set => SetValue( ref _date, value );
      }

      /// <summary>
      /// Gets or sets the database PayPlan table's chargesremnum field value.
      /// </summary>
      [ ColumnMapping( "chargesremnum" ) ]
      public sbyte ChargesRemaining
      {
         // Signed byte, so the mapped range is -128 to 127 remaining charges.
         get => this._chargesRemaining;
         set => SetValue( ref this._chargesRemaining, value );
      } 
      
      /// <summary>
      /// Gets or sets the database PayPlan table's total field value.
      /// </summary>
      [ ColumnMapping( "total" ) ]
      public decimal TotalAmount
      {
         get => this._totalAmount;
         set => SetValue( ref this._totalAmount, value );
      }
      
      /// <summary>
      /// Gets or sets the database PayPlan table's totalcharges field value.
      /// </summary>
      [ ColumnMapping( "totalcharges" ) ]
      public decimal TotalAmountCharged
      {
         get => this._totalAmountCharged;
         set => SetValue( ref this._totalAmountCharged, value );
      }

      /// <summary>
      /// The patient is joined through PatientRepository rather than by the default lookup.
      /// </summary>
      [JoinEntityOn(typeof(PatientRepository), nameof(PatientId))]
      public Patient Patient { get; set; }

      #endregion
   }
}
