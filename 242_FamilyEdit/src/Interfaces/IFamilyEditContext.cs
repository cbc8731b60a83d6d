/*
 * Carries only a settable patient id.
 */
namespace FamilyEdit.Interfaces
{
   public interface IFamilyEditContext
   {
      int Patid { get; set; }
   }
}
