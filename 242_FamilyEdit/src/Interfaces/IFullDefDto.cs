/*
 * One definition entry: its type, its id and its description.
 */
namespace FamilyEdit.Interfaces
{
  public interface IFullDefDto
  {
    int Deftype { get; set; }
    int Defid { get; set; }
    string Descript { get; set; }
  }
}
