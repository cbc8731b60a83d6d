/*
 * Carries one named command parameter with its value and direction, all settable after
 * construction.
 */
using System.Data;

namespace Rallato.Persist.Common
{
    public class SPParamTuple
    {
        public string Name { get; set; }

        public object Value { get; set; }

        public ParameterDirection Direction { get; set; }

        public SPParamTuple(string name, object value, ParameterDirection direction)
        {
            Name = name;
            Value = value;
            Direction = direction;
        }

        /// <summary>
        /// The two-argument form defaults Direction to Input, so output or return parameters need
        /// the three-argument constructor.
        /// </summary>
        public SPParamTuple(string name, object value)
        {
            Name = name;
            Value = value;
            Direction = ParameterDirection.Input;
        }
    }
}
