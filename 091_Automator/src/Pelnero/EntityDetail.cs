/*
 * Plain container for an entity's info, type and id strings.
 */
namespace Automator.Pelnero
{
    public class EntityDetail
    {
        public string EntityInfo { get; set; }
        public string EntityType { get; set; }
        public string EntityId { get; set; }
    }
}
