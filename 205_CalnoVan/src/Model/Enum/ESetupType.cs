/*
 * Selects where setup applies: database, registry, or both.
 */
namespace CalnoVan.Model.Enum
{
    public enum ESetupType
    {
        Database = 0,
        Registry,
        DatabaseAndRegistry
    }
}
