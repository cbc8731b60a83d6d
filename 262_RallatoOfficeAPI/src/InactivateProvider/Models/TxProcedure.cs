/*
 * Maps procedure-log rows with chartstatus fixed to Completed and history fixed to Added, filtered
 * by provid. Procedure id, patient id and procedure code id together form the key. The class joins
 * the patient and the procedure code, and decodes the stored surface bytes into text through
 * GetSurfaceString.
 */
using System;
using Rallato.Common.Mouth;
using Rallato.Persist;
using Rallato.POAssist.Repository;

namespace Rallato.Office.API.InactivateProvider.Models
{
   /// <summary>
   /// Represents a treatment record.
   /// </summary>
   [ TableMapping( "FullProcLog" ) ]
   [ ConstantColumnParameter( "chartstatus", 
      (short)Rallato.Common.Progress.EChartStatus.Completed ) ]
   [ ConstantColumnParameter( "history", (int)EProcedureHistoryType.Added ) ]
   [ DefineFilter( ProviderIdFilter, "provid = ?", "@providerId" ) ]
   public class TxProcedure : PersistData
   {
      #region --- Constants --------------------------------------------

      public const string ProviderIdFilter = "ProviderIdFilter";
      
      #endregion

      #region --- Fields -----------------------------------------------

      private int _id;
      private int _procedureCodeId;
      private int _patientId;
      private string _providerId;
      private DateTime _procedureDate;
      private decimal _amount;
      private ERallatoToothNumber _toothRangeStart;
      private ERallatoToothNumber _toothRangeEnd;
      private byte[] _surface;
      
      #endregion

      #region --- Properties -------------------------------------------

      [ ColumnMapping( "procid" ) ]
      [ KeyColumn ]
      public int Id
      {
         get => this._id;
         // Key setters pass true as SetValue's third argument; non-key setters omit it.
         set => SetValue( ref this._id, value, true );
      }

      [ ColumnMapping( "patid" ) ]
      [ KeyColumn ]
      public int PatientId
      {
         get => this._patientId;
         set => SetValue( ref this._patientId, value, true );
      }

      [ ColumnMapping( "provid" ) ]
      public string ProviderId
      {
         get => this._providerId;
         set => SetValue( ref this._providerId, value );
      }

	   [ ColumnMapping( "procdate" ) ]
	   public DateTime ProcedureDate
	   {
		   get => this._procedureDate;
		   set => SetValue( ref this._procedureDate, value );
	   }

	   [ ColumnMapping( "amt" ) ]
	   public decimal Amount
	   {
		   get => this._amount;
		   set => SetValue( ref this._amount, value );
	   }

      [ ColumnMapping("toothrangestart")]
      public ERallatoToothNumber ToothRangeStart
      {
         get => _toothRangeStart;
         set => SetValue(ref _toothRangeStart, value);
      }

      [ ColumnMapping("toothrangeend")]
      public ERallatoToothNumber ToothRangeEnd
      {
         get => _toothRangeEnd;
         set => SetValue(ref _toothRangeEnd, value);
      }

      /// <summary>
      /// Third key column, declared after the tooth range properties.
      /// </summary>
      [ ColumnMapping( "proccodeid" ) ]
      [ KeyColumn ]
	   public int ProcedureCodeId
	   {
		   get => this._procedureCodeId;
		   set => SetValue( ref this._procedureCodeId, value, true );
	   }

      [ ColumnMapping("SurfaceString") ]
      public byte[] SurfaceArray
      {
         // A missing buffer is replaced with 20 zero bytes on first read, so this getter does not
         // return null.
         get
         {
            if (this._surface == null)
               this._surface = new byte[20];

            return this._surface;
         }
         set => SetValue(ref this._surface, value );
      }

      [JoinEntityOn(nameof(PatientId))]
      public Patient Patient { get; set; }

      [JoinEntityOn(nameof(ProcedureCodeId))]
      public ProcedureCode ProcedureCode { get; set; }

      #endregion

      #region --- Methods ----------------------------------------------

      /// <summary>
      /// Decodes the surface bytes as ASCII and strips trailing NUL characters; bytes 'M','O'
      /// followed by zeros give "MO", and the default all-zero buffer gives an empty string.
      /// </summary>
      public string GetSurfaceString()
      {
         if (SurfaceArray == null)
            return null;

         char[] charsToTrim = { '\0' };
         // Only trailing NULs are removed; NULs between other bytes stay in the returned string.
         return System.Text.Encoding.ASCII.GetString(SurfaceArray).TrimEnd(charsToTrim);
      }
      #endregion
   }
}
