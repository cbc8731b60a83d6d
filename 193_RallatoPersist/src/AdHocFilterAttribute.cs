/*
 * Marks a class with one filter under a reserved name, with an empty where clause and a single
 * empty parameter name.
 */
using System;

namespace Rallato.Persist
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class AdHocFilterAttribute : DefineFilterAttribute
    {
        public const string AD_HOC_FILTER_NAME = "Reserved AdHoc Filter Name";

        public AdHocFilterAttribute() : base(AD_HOC_FILTER_NAME, "", "")
        {
        }
    }
}
