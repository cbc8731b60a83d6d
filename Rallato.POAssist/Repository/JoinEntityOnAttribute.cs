using System;

namespace Rallato.POAssist.Repository
{
    /// <summary>
    /// Marks an entity's property as a joined entity: the entity whose key is the values of the named
    /// properties of this entity, loaded through the given repository type (its constructor takes the
    /// connection) or else by the property type's own key. A manual join is loaded only when the
    /// repository's LoadJoinedEntities is called for the entity.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class JoinEntityOnAttribute : Attribute
    {
        public JoinEntityOnAttribute(params string[] keyPropertyNames)
        {
            KeyPropertyNames = keyPropertyNames ?? new string[0];
        }

        public JoinEntityOnAttribute(Type repositoryType, params string[] keyPropertyNames)
            : this(keyPropertyNames)
        {
            RepositoryType = repositoryType;
        }

        public string[] KeyPropertyNames { get; }

        public Type RepositoryType { get; }

        public bool IsManualJoin { get; set; }
    }
}
