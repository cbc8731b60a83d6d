/*
 * Declares consent change kinds and a callback that returns text.
 */
namespace Rallato.ElectronicConsent
{
   public enum ConsentInfoChangeType
   {
      ConsentAdded,
      ConsentModified,
      ConsentDeleted
   }

   /// <summary>
   /// Handlers must assign AddInfo, since it is an out parameter.
   /// </summary>
   public delegate void GetConsentAdditionalInfoEvent(out string AddInfo);
}
