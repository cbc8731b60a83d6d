/*
 * Maps the current-totals row of the Totals table for a provider: totalstype is fixed to the
 * Current type, and mon and yr are fixed to 0. The filter selects rows by provid. Twelve patient
 * and family counters map to columns, and each setter routes through SetValue. ResetToZero zeroes
 * those counters, and the + operator accumulates them, letting one instance collect the sum of
 * several providers' totals.
 */
using Rallato.Persist;

namespace Rallato.Office.API.InactivateProvider.Models
{
   /// <summary>
   /// The constant mon and yr values of 0 tell this current row apart from Goal rows in the same
   /// table, which carry real year and month keys.
   /// </summary>
   [ TableMapping( "Totals" ) ]
   [ ConstantColumnParameter( "totalstype", (short)Rallato.Common.Finance.TotalsType.Current ) ]
   [ ConstantColumnParameter( "mon", 0 ) ]
   [ ConstantColumnParameter( "yr", 0 ) ]
   [ DefineFilter( ProviderIdFilter, "provid = ?", "@providerId" ) ]
   public class CurrentTotals : PersistData
   {
      #region --- Constants --------------------------------------------
      
      public const string ProviderIdFilter = "ProviderIdFilter";
      
      #endregion

      #region --- Fields -----------------------------------------------
      
      /// <summary>
      /// The only field marked as a key column; the totals type, month and year are supplied by the
      /// class-level constants.
      /// </summary>
      private string _providerId;
      private int _newPatientsCount;
      private int _deletedPatientsCount;
      private int _referredPatientsCount;
      private int _activePatientsCount;
      private int _totalPatientsCount;
      private int _insuredPatientsCount;
      private int _malePatientsCount;
      private int _femalePatientsCount;
      private int _otherGenderPatientsCount;
      private int _patientsUnder12Count;
      private int _patientsOver65Count;
      private int _familiesCount;
      
      #endregion

      #region --- Properties -------------------------------------------
      
      /// <summary>
      /// ProviderId is the only key column this class declares.
      /// </summary>
      [ ColumnMapping( "provid" ) ]
      [ KeyColumn ]
      public string ProviderId
      {
         get => this._providerId;
         set => SetValue( ref this._providerId, value );
      }
      
      [ ColumnMapping( "newpatcount" ) ]
      public int NewPatientsCount
      {
         get => this._newPatientsCount;
         set => SetValue( ref this._newPatientsCount, value );
      }
      
      [ ColumnMapping( "deletedpatcount" ) ]
      public int DeletedPatientsCount
      {
         get => this._deletedPatientsCount;
         set => SetValue( ref this._deletedPatientsCount, value );
      }
      
      [ ColumnMapping( "referredpatcount" ) ]
      public int ReferredPatientsCount
      {
         get => this._referredPatientsCount;
         set => SetValue( ref this._referredPatientsCount, value );
      }
      
      [ ColumnMapping( "activepatcount" ) ]
      public int ActivePatientsCount
      {
         get => this._activePatientsCount;
         set => SetValue( ref this._activePatientsCount, value );
      }
      
      [ ColumnMapping( "totalpatcount" ) ]
      public int TotalPatientsCount
      {
         get => this._totalPatientsCount;
         set => SetValue( ref this._totalPatientsCount, value );
      }
      
      [ ColumnMapping( "insuredpatcount" ) ]
      public int InsuredPatientsCount
      {
         get => this._insuredPatientsCount;
         set => SetValue( ref this._insuredPatientsCount, value );
      }
      
      [ ColumnMapping( "malepatcount" ) ]
      public int MalePatientsCount
      {
         get => this._malePatientsCount;
         set => SetValue( ref this._malePatientsCount, value );
      }
      
      [ ColumnMapping( "femalepatcount" ) ]
      public int FemalePatientsCount
      {
         get => this._femalePatientsCount;
         set => SetValue( ref this._femalePatientsCount, value );
      }
      
      /// <summary>
      /// Column name casing differs from the other counters, and the mapping uses it exactly as
      /// written.
      /// </summary>
      [ ColumnMapping( "OtherGenderPatCount" ) ]
      public int OtherGenderPatientsCount
      {
         get => this._otherGenderPatientsCount;
         set => SetValue( ref this._otherGenderPatientsCount, value );
      }
      
      [ ColumnMapping( "under12patcount" ) ]
      public int PatientsUnder12Count
      {
         get => this._patientsUnder12Count;
         set => SetValue( ref this._patientsUnder12Count, value );
      }
      
      [ ColumnMapping( "over65patcount" ) ]
      public int PatientsOver65Count
      {
         get => this._patientsOver65Count;
         set => SetValue( ref this._patientsOver65Count, value );
      }
      
      [ ColumnMapping( "familycount" ) ]
      public int FamiliesCount
      {
         get => this._familiesCount;
         set => SetValue( ref this._familiesCount, value );
      }
      #endregion

      #region --- Methods ----------------------------------------------
      
      /// <summary>
      /// Set all counters to int zero.
      /// </summary>
      public void ResetToZero()
      {
	      // ProviderId is left as it was, so the row stays tied to its provider after the reset.
	      ActivePatientsCount     = 0;
      	InsuredPatientsCount   = 0;
      	MalePatientsCount       = 0;
      	FemalePatientsCount     = 0;
      	OtherGenderPatientsCount    = 0;
      	PatientsOver65Count     = 0;
      	PatientsUnder12Count    = 0;
      	TotalPatientsCount      = 0;
      	FamiliesCount           = 0;
      	NewPatientsCount        = 0;
      	ReferredPatientsCount   = 0;
      	DeletedPatientsCount    = 0;
      }
      
      /// <summary>
      /// The sum of two <see cref="CurrentTotals"/> objects summing each numeric totals field into the left operand.
      /// </summary>
      /// <param name="left">The left hand side operand.</param>
      /// <param name="right">The right hand side operand.</param>
      /// <returns>The sum of the corresponding fields of two totals.</returns>
      public static CurrentTotals operator +( CurrentTotals left, CurrentTotals right )
      {
	      // The left instance itself is changed and returned, so a + b alters a; right is only
	      // read. If left and right are the same object, every counter doubles:
	      // ActivePatientsCount 3 becomes 6. A null left or right causes a NullReferenceException
	      // on the first access.
	      left.ActivePatientsCount      += right.ActivePatientsCount;
      	left.InsuredPatientsCount    += right.InsuredPatientsCount;
      	left.MalePatientsCount        += right.MalePatientsCount;
      	left.FemalePatientsCount      += right.FemalePatientsCount;
      	left.OtherGenderPatientsCount += right.OtherGenderPatientsCount;
      	left.PatientsOver65Count      += right.PatientsOver65Count;
      	left.PatientsUnder12Count     += right.PatientsUnder12Count;
      	left.TotalPatientsCount       += right.TotalPatientsCount;
      	left.FamiliesCount            += right.FamiliesCount;
      	left.NewPatientsCount         += right.NewPatientsCount;
      	left.ReferredPatientsCount    += right.ReferredPatientsCount;
      	left.DeletedPatientsCount     += right.DeletedPatientsCount;
      	return left;
      }
      #endregion
   }
}
