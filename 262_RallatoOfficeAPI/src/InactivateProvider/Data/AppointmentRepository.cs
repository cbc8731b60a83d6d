namespace Rallato.Office.API.InactivateProvider.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Rallato.Office.API.InactivateProvider.Models;
    using Rallato.POAssist.Repository;
    using Rallato.PORep;
    using Rallato.PORep.Misc;
    using Rallato.Persist;
    using Rallato.Persist.Common;

    /// <summary>
    /// Repository for interacting with <see cref="Appointment"/>.
    /// </summary>
    public class AppointmentRepository : PersistentBaseRepository<Appointment, AppointmentRecord>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AppointmentRepository" /> class.
        /// </summary>
        /// <param name="connection">The connection the repository should use.</param>
        public AppointmentRepository(IConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Loads the appointments that have the given provider as provider or additional provider.
        /// </summary>
        /// <param name="providerId">The provider ID to load the appointments for.</param>
        /// <returns>The appointments of the given provider.</returns>
        public virtual IEnumerable<Appointment> LoadByProviderId(string providerId)
        {
            // Every appointment row is loaded and then filtered in memory. Matching on AddlProv
            // catches appointments where this provider is only the additional provider.
            var records = EntityCollection<AppointmentRecord>.LoadAll(this.Connection)
                .Where(a => a.ProviderId == providerId || a.AddlProv == providerId);

            foreach (var record in records)
            {
                yield return this.Convert(record);
            }
        }

        /// <inheritdoc />
        protected override Appointment Convert(AppointmentRecord persistentObject)
        {
            return new Appointment(persistentObject)
                   {
                       StatusString = GetFormattedStatusString(persistentObject)
                   };
        }

        /// <inheritdoc />
        public override bool Update(Appointment entity)
        {
            try
            {
                // Update is done through Insert. When the error message contains 52316, the
                // exception is swallowed and false is returned, and any other error is rethrown.
                return this.ConvertBack(entity).Insert(null, this.Connection);
            }
            catch (Exception e) when (e.Message.Contains("52316"))
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the formatted string representing the status field in ScrubList.
        /// </summary>
        /// <param name="record">AppointmentRecord to get the string for.</param>
        /// <returns>A human friendly version of the stored status ID.</returns>
        protected virtual string GetFormattedStatusString(AppointmentRecord record)
        {
            var status = string.Empty;
            switch (record.Status)
            {
                case 0:
                    status = "<none>";
                    break;
                case 100:
                    status = "Broken";
                    break;
                case 101:
                    status = "W/Call";
                    break;
                case 150:
                    status = "<Complete>";
                    break;
                case 200:
                    status = "PBoard";
                    break;
                default:
                    var statusRecord = new DefRsStatusRecord();

                    // Status codes not listed above are looked up in DefRsStatusRecord. When no
                    // row is found, the result is an empty string.
                    if (statusRecord.Load<DefRsStatusRecord>(record.Status, this.Connection))
                    {
                        // The description is cut to 10 characters. A shorter description is
                        // kept whole.
                        status = statusRecord.DisplayDescription.Substring(0, Math.Min(10, statusRecord.DisplayDescription.Length));
                    }

                    break;
            }

            return status;
        }
    }
}
