/*
 * Maps goal rows of the Totals table, with totalstype fixed to the Goal type and a filter on
 * provid. Unlike the current-totals mapping, year and month are key columns alongside the provider
 * id, so each provider can have one goal row per month.
 */
using Rallato.Persist;

namespace Rallato.Office.API.InactivateProvider.Models
{
   [ TableMapping( "Totals" ) ]
   [ ConstantColumnParameter( "totalstype", (short)Rallato.Common.Finance.TotalsType.Goal ) ]
   [ DefineFilter( ProviderIdFilter, "provid = ?", "@providerId" ) ]
   public class Goal : PersistData
   {
      #region --- Constants --------------------------------------------
      
      public const string ProviderIdFilter = "ProviderIdFilter";
      
      #endregion

      #region --- Fields -----------------------------------------------
      
      private string _providerId;
      private short _year;
      private short _month;

      #endregion

      #region --- Properties -------------------------------------------
      
      [ ColumnMapping("provid") ]
      [ KeyColumn ]
      public string ProviderId
      {
         get => this._providerId;
         set => SetValue( ref this._providerId, value );
      }

      /// <summary>
      /// Yr and Mon are read from the row rather than fixed to 0 as in CurrentTotals.
      /// </summary>
      [ ColumnMapping("Yr" ) ]
      [ KeyColumn ]
      public short Year
      {
         get => this._year;
         set => SetValue( ref this._year, value );
      }

      [ ColumnMapping("Mon" ) ]
      [ KeyColumn ]
      public short Month
      {
         get => this._month;
         set => SetValue( ref this._month, value );
      }
      
      #endregion
   }
}
