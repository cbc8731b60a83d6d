// Test helper, linked into the test projects that write their own rows: one positional parameter (@p0, @p1, ...) a value.
using System.Linq;
using Rallato.Persist.Common;

namespace SqlParameters
{
    internal static class TestParameters
    {
        internal static SPParamTuple[] Parameters(params object[] values) => values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray();
    }
}
