/*
 * Maps a class to a view name, reusing table mapping including its "admin." prefix.
 */
using System;

namespace Rallato.Persist
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ViewMappingAttribute : TableMappingAttribute
    {
        public ViewMappingAttribute(string name) :
            base(name)
        {
        }
    }
}
