/*
 * Maps the PELink table, where each row pairs one ProcId with one TopicId and the two together
 * form the key. Links can be loaded by topic or by ProcId, or checked for a single pair, each
 * through a filter declared on the class.
 */
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.PatientEd
{
    [TableMapping("PELink")]
    [DefineFilter("SearchLinksByTopic", "TopicId = ?", "@TopicId")]
    [DefineFilter("SearchLinksByProc", "ProcId = ?", "@ProcId")]
    [DefineFilter("SearchByLinksByTopicAndProc", "ProcId = ? AND TopicId =  ?", "@ProcId", "@TopicId")]
    public class PELinkRecord : Persistent
    {
        /// <summary>
        /// Each constant must match a DefineFilter name above, because LoadByFilter looks the
        /// filter up by this string.
        /// </summary>
        private const string SELBY_TOPICID = "SearchLinksByTopic";
        private const string SELBY_PROCID = "SearchLinksByProc";
        private const string SELBY_PROCIDANDTOPIC = "SearchByLinksByTopicAndProc";


        private int _procId;
        private int _topicId;

        public PELinkRecord() { }

        /// <summary>
        /// Passes procId and then topicId to the base Load to fill this object from the matching
        /// link row.
        /// </summary>
        public PELinkRecord(int procId, int topicId) { Load<PELinkRecord>(procId, topicId); }

        [ColumnMapping("ProcId")]
        [KeyColumn]
        public int ProcId
        {
            get => _procId;
            set
            {
                if (_procId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _procId = value;
                }
            }
        }

        [ColumnMapping("TopicId")]
        [KeyColumn]
        public int TopicId
        {
            get => _topicId;
            set
            {
                if (_topicId != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _topicId = value;
                }
            }
        }

        public static EntityCollection<PELinkRecord> LoadAllByTopic(int topicId) => EntityCollection<PELinkRecord>.LoadByFilter(SELBY_TOPICID, topicId);

        public static EntityCollection<PELinkRecord> LoadAllByProc(int procId) => EntityCollection<PELinkRecord>.LoadByFilter(SELBY_PROCID, procId);

        /// <summary>
        /// Arguments arrive as topic then proc but are passed as procId, topicId to match the
        /// filter's placeholders, ProcId = ? then TopicId = ?. The matching rows are loaded in full
        /// and only their count is used, so any nonzero count returns true.
        /// </summary>
        public static bool DoesLinkRecordExist(int topicId, int procId)
        {
            EntityCollection<PELinkRecord> results = EntityCollection<PELinkRecord>.LoadByFilter(SELBY_PROCIDANDTOPIC, procId, topicId);

            return results.Count != 0;
        }
    }
}
