/*
 * Maps rows of the PostDate table by cheque id, carrying the provider id as an ordinary column.
 * The class-level filter selects a provider's post-dated cheques through the @providerId
 * parameter.
 */
using Rallato.Persist;

namespace Rallato.Office.API.InactivateProvider.Models
{
   [TableMapping("PostDate")]
   [DefineFilter(ProviderIdFilter, "provid = ?", "@providerId")]
   public class PostDatedCheques : PersistData
   {
      #region --- Constants --------------------------------------------
      
      public const string ProviderIdFilter = "ProviderIdFilter";
      
      #endregion

      #region --- Fields -----------------------------------------------

      private int _chequeId;
      private string _providerId;

      #endregion

      #region --- Properties -------------------------------------------

      [ColumnMapping("chequeid")]
      [KeyColumn]
      public int ChequeId
      {
         get => _chequeId;
         set => SetValue(ref _chequeId, value);
      }
      
      /// <summary>
      /// Not a key column here, unlike the provider id in the totals mappings.
      /// </summary>
      [ColumnMapping("provid")]
      public string ProviderId
      {
         get => _providerId;
         set => SetValue(ref _providerId, value);
      }

      #endregion
      
   }
}
