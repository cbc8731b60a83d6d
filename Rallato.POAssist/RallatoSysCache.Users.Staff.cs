using System.Collections.Generic;
using Rallato.Common.Progress;

namespace Rallato.POAssist
{
    public partial class RallatoSysUsers
    {
        /// <summary>The active staff members (262's practice setup counts them against the staff limit).</summary>
        public List<Provider> AllStaff
        {
            get { return LoadByFilter(EUserFilter.Staff); }
        }
    }
}
