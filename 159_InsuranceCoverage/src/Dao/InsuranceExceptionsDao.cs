using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Persist.Common;
using Rallato.PORep.Insurance;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.Dao
{
    /// <summary>
    /// A carrier's exceptions (frequencies, ages, waiting periods, downgrades), one ins_exceptions row
    /// each, for the in-network or the out-of-network set.
    /// </summary>
    public class InsuranceExceptionsDao : IInsuranceExceptionsDao
    {
        public List<InsException> GetExceptions(IConnection connection, int recCarrierId, bool outOfNetwork)
        {
            return Rows(connection, recCarrierId, outOfNetwork).Select(r => new InsException
            {
                BeginningProc = r.Beginproc,
                EndingProc = r.Endproc,
                ServiceDescription = r.Servicedescription,
                OutOfNetwork = outOfNetwork,
                AgeMax = r.Agemax > 0 ? r.Agemax.ToString() : string.Empty,
                AgeMin = r.Agemin > 0 ? r.Agemin.ToString() : string.Empty,
                WaitingPeriodValue = (byte)r.Waitingperiodamount,
                WaitingPeriodType = (byte)r.Waitingperiodinterval,
                DowngradeProc = r.Downgradetoproc,
                FrequencyVal = (byte)r.Frequencyamount,
                FrequencyType = (byte)r.Frequencyapplication,
                FrequencyPerVal = (byte)r.Frequencyperafternumber,
                FrequencyPerType = (byte)r.Frequencyperiod,
                SharesFreqVal = r.Sharesfrequency,
                SameDayVal = r.Sameday,
                Note = r.Note,
                IsDirty = false
            }).ToList();
        }

        public bool CarrierHasExceptions(IConnection connection, int recCarrierId, bool outOfNetwork)
        {
            return recCarrierId != 0 && Rows(connection, recCarrierId, outOfNetwork).Any();
        }

        /// <summary>
        /// The network's rows of the carrier are replaced by the exceptions not marked deleted.
        /// </summary>
        public void WriteExceptionsForCarrier(IConnection connection, int carrierId, List<InsException> exceptionsList, bool isOutOfNetwork)
        {
            foreach (var row in Rows(connection, carrierId, isOutOfNetwork))
                row.Delete(connection);
            foreach (var e in exceptionsList.Where(x => !x.Deleted))
            {
                new InsExceptionsRecord
                {
                    Planid = carrierId,
                    Outofnetworkflag = (byte)(isOutOfNetwork ? 1 : 0),
                    Beginproc = e.BeginningProc,
                    Endproc = e.EndingProc,
                    Servicedescription = e.ServiceDescription,
                    Agemax = ToShort(e.AgeMax),
                    Agemin = ToShort(e.AgeMin),
                    Waitingperiodamount = e.WaitingPeriodValue,
                    Waitingperiodinterval = e.WaitingPeriodType,
                    Downgradetoproc = e.DowngradeProc,
                    Frequencyamount = e.FrequencyVal,
                    Frequencyapplication = e.FrequencyType,
                    Frequencyperafternumber = e.FrequencyPerVal,
                    Frequencyperiod = e.FrequencyPerType,
                    Sharesfrequency = e.SharesFreqVal,
                    Sameday = e.SameDayVal,
                    Note = e.Note
                }.Insert(connection);
            }
        }

        private static List<InsExceptionsRecord> Rows(IConnection connection, int carrierId, bool outOfNetwork)
        {
            return connection.GetEntities<InsExceptionsRecord>(InsExceptionsRecord.INSURANCE_PLAN_FILTER, carrierId)
                .Where(r => (r.Outofnetworkflag != 0) == outOfNetwork).ToList();
        }

        private static short ToShort(string value) => short.TryParse(value, out var n) ? n : (short)0;
    }
}
