// Stand-in for the Sidexis OwsCore media data contracts: the service, its query list and its record, as SidexisLinkWcfClient calls them.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using OwsCore.Data.Dto;
using OwsCore.Tools.Extensions.Query;

namespace OwsCore.Tools.Extensions.Query
{
    /// <summary>
    /// Entries of which any one may match (OR).
    /// </summary>
    [DataContract]
    [KnownType(typeof(Guid))]
    public class OrQueryList
    {
        [DataMember]
        public List<QueryEntry> Entries { get; set; } = new List<QueryEntry>();

        public void AddQueryEntry(string fieldName, object value)
        {
            Entries.Add(new QueryEntry { FieldName = fieldName, Value = value });
        }
    }

    [DataContract]
    [KnownType(typeof(Guid))]
    public class QueryEntry
    {
        [DataMember]
        public string FieldName { get; set; }

        [DataMember]
        public object Value { get; set; }
    }
}

namespace OwsCore.Data.Dto
{
    /// <summary>
    /// One media record: its Guid and its image number (Key).
    /// </summary>
    [DataContract]
    public class MediaBaseDto
    {
        [DataMember]
        public Guid Guid { get; set; }

        [DataMember]
        public int Key { get; set; }
    }
}

namespace OwsCore.Data.MediaManagement.Contracts
{
    [ServiceContract]
    public interface IMediaBaseDataService
    {
        /// <summary>
        /// The media records matching the query; skip and take of 0 mean all.
        /// </summary>
        [OperationContract]
        MediaBaseDto[] SearchMediaBaseDtos(OrQueryList query, int skip, int take);
    }
}
