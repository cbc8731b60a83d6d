// OperatoryRecord names the ORM attributes' namespaces Rallato.Common.ORM(.Attributes); the
// attributes themselves (TableMapping, ColumnMapping, KeyColumn, IgnoreAutoTimestamp) and
// PersistData are Rallato.Persist's, so these namespaces stay empty.
namespace Rallato.Common.ORM.Attributes
{
}
