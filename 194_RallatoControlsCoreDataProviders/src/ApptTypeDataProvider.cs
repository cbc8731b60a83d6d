/*
 * Builds an ApptType for every EAppointmentType value except NoType. Each item holds the text from
 * that value's StringValue(). The list is built on the first GetData call and kept for the life of
 * the instance. AspectName and IdentiferName name ApptType's DisplayDescription and TypeString
 * properties, so one string serves as both the shown text and the identifier.
 */
using Rallato.Common.Appointment;
using System;
using System.Collections.Generic;
using Rallato.Common.Controls.Core;
using Rallato.Persist;

namespace Rallato.Controls.Core.DataProviders
{
    public class ApptTypeDataProvider : ISimpleListDataProvider
    {
        /// <summary>
        /// Returned as the same instance on every later call, so a caller that changes it changes
        /// what other callers see.
        /// </summary>
        private List<object> _cachedData;
        public string AspectName
        {
            get { return "DisplayDescription"; }
        }

        public string ColumnName
        {
            get { return "Appt Type"; }
        }

        public string IdentiferName
        {
            get { return "TypeString"; }
        }

        public List<object> GetData()
        {
            if (_cachedData != null)
                return _cachedData;
            _cachedData = new List<object>();
            var types = new List<ApptType>();
            foreach (EAppointmentType apptType in System.Enum.GetValues(typeof(EAppointmentType)))
            {
                if (apptType != EAppointmentType.NoType)
                {
                    var type = new ApptType {TypeString = apptType.StringValue()};
                    types.Add(type);
                }
            }
            _cachedData.AddRange(types);
            return _cachedData;
        }
    }

    public class ApptType
    {
        public string TypeString { get; set; }
        public string DisplayDescription
        {
            get { return TypeString; }
        }
    }
}
