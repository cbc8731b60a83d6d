/*
 * Defines a named filter on a class as a where clause plus the names of its parameters; one class
 * can carry several.
 */
using System;

namespace Rallato.Persist
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DefineFilterAttribute : Attribute
    {
        public DefineFilterAttribute(string procedure, string whereClause, params string[] parameterList)
        {
            Name = procedure;
            Filter = whereClause;
            ParameterNames = parameterList;
        }

        /// <summary>
        /// A single string third argument binds here rather than to the params overload, and is
        /// wrapped in a one-element array.
        /// </summary>
        public DefineFilterAttribute(string procedure, string whereClause, string parameterList)
        {
            Name = procedure;
            Filter = whereClause;
            ParameterNames = new[] {parameterList};
        }


        public string Name { get; }

        public string Filter { get; set; }

        public string[] ParameterNames { get; set; }
    }
}
