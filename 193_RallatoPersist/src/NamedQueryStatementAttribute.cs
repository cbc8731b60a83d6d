/*
 * Gives a class one name paired with statement text; both values are set only by the constructor,
 * as the setters are private.
 */
using System;

namespace Rallato.Persist
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class NamedQueryStatementAttribute : Attribute
    {
        public NamedQueryStatementAttribute(string name,
            string statement)
        {
            Name = name;
            Statement = statement;
        }
        public string Name { get; private set; }
        public string Statement { get; private set; }
    }
}
