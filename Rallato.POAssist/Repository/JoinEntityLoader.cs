using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.POAssist.Repository
{
    /// <summary>
    /// Fills an entity's [JoinEntityOn] properties: a record type is loaded by its key, an entity that wraps a
    /// record (a constructor taking the record) is built over the loaded record, and a join that names a
    /// repository is loaded through that repository's LoadByID. A key with a null or empty value, or a
    /// record that is not there, leaves the property null.
    /// </summary>
    public static class JoinEntityLoader
    {
        private static readonly ConcurrentDictionary<Type, Tuple<PropertyInfo, JoinEntityOnAttribute>[]> Joins =
            new ConcurrentDictionary<Type, Tuple<PropertyInfo, JoinEntityOnAttribute>[]>();

        public static void Load(object entity, IConnection connection, bool includeManualJoins)
        {
            if (entity == null)
                return;
            foreach (var join in GetJoins(entity.GetType()))
            {
                if (join.Item2.IsManualJoin && !includeManualJoins)
                    continue;
                var keys = join.Item2.KeyPropertyNames.Select(name => entity.GetType().GetProperty(name).GetValue(entity)).ToArray();
                if (keys.Length == 0 || keys.Any(k => k == null || k is string s && s.Length == 0))
                    continue;
                join.Item1.SetValue(entity, LoadOne(join.Item1.PropertyType, join.Item2.RepositoryType, keys, connection));
            }
        }

        private static Tuple<PropertyInfo, JoinEntityOnAttribute>[] GetJoins(Type type)
        {
            return Joins.GetOrAdd(type, t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Select(p => Tuple.Create(p, p.GetCustomAttribute<JoinEntityOnAttribute>(true)))
                .Where(j => j.Item2 != null && j.Item1.CanWrite)
                .ToArray());
        }

        private static object LoadOne(Type targetType, Type repositoryType, object[] keys, IConnection connection)
        {
            if (repositoryType != null)
            {
                var repository = Activator.CreateInstance(repositoryType, connection);
                var loadById = repositoryType.GetMethod("LoadByID", new[] { typeof(object[]) });
                return loadById.Invoke(repository, new object[] { keys });
            }
            if (typeof(IPersistData).IsAssignableFrom(targetType))
                return LoadRecord(targetType, keys, connection);
            var constructor = targetType.GetConstructors()
                .FirstOrDefault(c => c.GetParameters().Length == 1 && typeof(IPersistData).IsAssignableFrom(c.GetParameters()[0].ParameterType));
            if (constructor == null)
                throw new NotSupportedException(targetType.Name + " is neither a record nor an entity over one.");
            var record = LoadRecord(constructor.GetParameters()[0].ParameterType, keys, connection);
            return record == null ? null : constructor.Invoke(new[] { record });
        }

        private static object LoadRecord(Type recordType, object[] keys, IConnection connection)
        {
            var load = typeof(BasicRallatoDao).GetMethods()
                .First(m => m.Name == "Load" && m.IsGenericMethodDefinition && m.GetParameters()[0].ParameterType == typeof(object[]))
                .MakeGenericMethod(recordType);
            var arguments = new object[] { keys, null };
            return (bool)load.Invoke(new BasicRallatoDao(connection), arguments) ? arguments[1] : null;
        }
    }
}
