/*
 * Kinds of change to an SQL node or its parameters; Unspecified is the default.
 */
namespace BRIVINO.Common.Enums
{
    public enum SQLNodeArgsAction
    {
        Unspecified,
        NewNode,
        EditedNode,
        DeletedNode,
        NewParameter,
        EditedParameter,
        DeletedParameter
    }
}
