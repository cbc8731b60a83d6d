/*
 * Tells which folder a size report refers to: database or common.
 */
namespace Rallato.AdminCore.Interface {
  public enum PelneroFolderType {
    DatabasePath = 0,
    CommonPath = 1,
  }
}
