/*
 * Pairs one target entity with the entities linked to it.
 */
namespace Automator.Pelnero
{
    public class TargetData
    {
        public EntityDetail Target { get; set; }
        public EntityDetail[] LinkedEntities { get; set; }
    }
}
