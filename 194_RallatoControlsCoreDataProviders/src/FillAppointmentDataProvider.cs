/*
 * Builds an ApptType for every EFillAppointmentType value except NoType, using StringValue() as
 * its text. The list is built on the first GetData call and cached, and reuses ApptType's
 * DisplayDescription and TypeString as shown text and identifier.
 */
using Rallato.Common.Appointment;
using System;
using System.Collections.Generic;
using Rallato.Common.Controls.Core;
using Rallato.Persist;

namespace Rallato.Controls.Core.DataProviders
{
    public class FillAppointmentDataProvider : ISimpleListDataProvider
    {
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
            // Enum.GetValues returns values ordered by their numeric magnitude, so the list
            // follows the enum's values rather than the alphabetic order of their text.
            foreach (EFillAppointmentType apptType in System.Enum.GetValues(typeof(EFillAppointmentType)))
            {
                if (apptType != EFillAppointmentType.NoType)
                {
                    var type = new ApptType();
                    type.TypeString = apptType.StringValue();
                    types.Add(type);
                }
            }
            _cachedData.AddRange(types);
            return _cachedData;
        }
    }
}
