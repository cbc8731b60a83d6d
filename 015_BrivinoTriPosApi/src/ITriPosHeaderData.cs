/*
 * Produces the header data for requests from a data id.
 */
using Brivino.Core.Entities;
using Brivino.TriPos.Api.RequestHeaderFiles;

namespace Brivino.TriPos.Api
{
    public interface ITriPosHeaderData
    {
        HeaderData GetHeaderData(IDataId dataId);
    }
}
