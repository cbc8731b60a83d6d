/*
 * Tags a class with a query builder name, stored unchanged behind a get-only property; repeats on
 * one class are disallowed by default.
 */
using System;

namespace Rallato.Persist.Attributes.TableLevelAttributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DynamicQueryStatementAttribute : Attribute
    {
        public DynamicQueryStatementAttribute(string queryBuilderName)
        {
            this.QueryBuilderName = queryBuilderName;
        }

        public string QueryBuilderName { get; }

    }
}
