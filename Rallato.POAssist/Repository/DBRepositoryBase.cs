using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Rallato.Persist.Common;

namespace Rallato.POAssist.Repository
{
    /// <summary>
    /// A repository that builds its entities from SQL of its own (157's referral analysis): the derived
    /// repository takes a record type's [DynamicQueryStatement] select and [AdHocFilterBuilder] where
    /// clauses and runs them on the repository's connection.
    /// </summary>
    public abstract class DBRepositoryBase<TEntity> : RepositoryBase<TEntity>
    {
        protected DBRepositoryBase(IConnection connection)
        {
            Connection = connection;
        }

        public IConnection Connection { get; }

        protected abstract string GetTableName();

        /// <summary>
        /// The [AdHocFilterBuilder] methods of a record type (and its base types), by filter key.
        /// </summary>
        protected IDictionary<string, Func<object[], Tuple<string, object[]>>> GetFilterBuildersForType(Type recordType)
        {
            var builders = new Dictionary<string, Func<object[], Tuple<string, object[]>>>(StringComparer.OrdinalIgnoreCase);
            foreach (var method in recordType.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy))
                foreach (var attribute in method.GetCustomAttributes<AdHocFilterBuilderAttribute>())
                {
                    var builder = method;
                    builders[attribute.FilterKey] = p => (Tuple<string, object[]>)builder.Invoke(null, new object[] { p });
                }
            return builders;
        }

        /// <summary>
        /// The select of a [DynamicQueryStatement] record type: what its named static method returns.
        /// </summary>
        protected string BuildDynamicSelectStatement(Type recordType)
        {
            var attribute = recordType.GetCustomAttribute<DynamicQueryStatementAttribute>(true)
                ?? throw new NotSupportedException(recordType.Name + " has no dynamic query statement.");
            var method = recordType.GetMethod(attribute.QueryBuilderName, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            return (string)method.Invoke(null, null);
        }

        /// <summary>
        /// Positional parameters for the ? markers; enums go by their underlying value (Rallato.Persist sends a
        /// byte as its unsigned value).
        /// </summary>
        protected SPParamTuple[] BuildSQLParameters(object[] values)
        {
            return (values ?? new object[0]).Select((value, i) =>
            {
                value = value is Enum ? Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType())) : value;
                return new SPParamTuple("@p" + i, value);
            }).ToArray();
        }
    }
}
