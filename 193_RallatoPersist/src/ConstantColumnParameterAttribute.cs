/*
 * Attaches fixed column values to a class; several may sit on one class, each naming a column, its
 * constant value, and whether that column comes from a foreign join.
 */
using System;

namespace Rallato.Persist
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ConstantColumnParameterAttribute : Attribute
    {
        /// <summary>
        /// The two-argument form always sets ConstantFromForiegnJoin to false, and parameterName is
        /// stored as the column name.
        /// </summary>
        public ConstantColumnParameterAttribute(string parameterName, object value)
        {
            ConstantColumnName = parameterName;
            ConstantColumnValue = value;
            ConstantFromForiegnJoin = false;
        }

        public ConstantColumnParameterAttribute(string constantColumnName, object constantColumnValue, bool constantColumnFromJoin )
        {
            ConstantColumnName = constantColumnName;
            ConstantColumnValue = constantColumnValue;
            ConstantFromForiegnJoin = constantColumnFromJoin;
        }


        public string ConstantColumnName { get; }

        public object ConstantColumnValue { get; }

        public bool ConstantFromForiegnJoin { get; }
    }
}
