/*
 * Registers a recurring ledger task that posts the next charge of automatic payment plans as
 * completed procedures. GetRunSettingsString shows PaymentPlanForm, seeded with the previous
 * settings, and stores the result as UTF-8 XML bytes along with a description line. ProcessTask
 * turns those bytes back into PaymentPlanData and calls ProcessFutureDuePaymentPlans. That method
 * uses one connection: it loads the payplan rows that qualify, logs the patients whose plans have
 * more than 120 payments, and then creates the procedures, payplan updates and optional insurance
 * claims in a single transaction. The instance fields carry the loaded rows, the logger, the
 * keep-alive callback and the abort flag between these calls.
 */
using System;
using System.Drawing;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using Rallato.Common;
using Rallato.Common.RecurringTasks;
using Rallato.Common.Mouth;
using Rallato.Persist.Common;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;
using Rallato.Shared.Forms;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Rallato.Persist.Core;
using Rallato.PORep.Practice;
using Rallato.PORep.Misc;
using Rallato.PORep.Production;
using Rallato.Common.PartnerComponents;

namespace Rallato.AccountAPI.PaymentPlan.Managers
{
    public class PaymentPlanManager : IRecurringTaskRegisterable, IRecurringTaskManager, IAbortableRecurringTaskManager
    {
        /// <summary>
        /// LoadPayPlanRecords fills this and CreatePayPlanProcedures iterates it. It is replaced on
        /// each successful load.
        /// </summary>
        private Persist.EntityCollection<PayPlanRecord> _payPlanRecords;
        /// <summary>
        /// This is set only while ProcessTask runs the processing and cleared afterwards. While it
        /// is null, the keep-alive pings are skipped.
        /// </summary>
        private LifePulse _stillAliveCallback;
        /// <summary>
        /// ProcessTask creates this at its start. The load, exclusion and procedure helpers all log
        /// through it.
        /// </summary>
        private StandardizedLogHandler _logger;
        /// <summary>
        /// ProcessTask resets this to false. AbortHandler sets it to true, and
        /// CreatePayPlanProcedures checks it before each record.
        /// </summary>
        private bool _abortProcess;

        public PaymentPlanManager()
        {
        }

        #region IRecurringTaskRegisterable members

        public string Title
        {
            get { return "Future Due Payment Plan Update"; }
        }

        public string GUID
        {
            get { return "D93E7FBA-B7F9-4763-AB57-FED8D91B3C77"; }
        }

        public Bitmap IconImage
        {
            get { return AccountAPI.Properties.Resources.Update_Payment_Plan_32; }
        }

        public string Description
        {
            // The text is built from Title, so changing the title also changes this description.
            get { return "Schedule a " + this.Title; }
        }

        public string Category
        {
            get { return "Ledger Tasks";  }
        }

        public decimal Version
        {
            get { return decimal.One; }
        }

        public short Priority
        {
            get { return 5; }
        }

        #endregion

        #region IRecurringTaskManager members

        /// <summary>
        /// This returns true only if the user confirmed the dialog and the settings serialized.
        /// Cancelling returns false, with settingsData null and an empty description.
        /// </summary>
        public bool GetRunSettingsString(byte[] lastSettingsData, out byte[] settingsData, out string lineDescription)
        {
            bool success = false;
            settingsData = null;
            lineDescription = string.Empty;

            try
            {
                PaymentPlanData thePaymentPlan = new PaymentPlanData();

                // If the previous bytes fail to deserialize, thePaymentPlan stays a new default
                // object, because ReconstitutePaymentPlanData assigns its ref argument only on
                // success.
                if (lastSettingsData != null)
                {
                    ReconstitutePaymentPlanData(lastSettingsData, ref thePaymentPlan);
                }

                PaymentPlanData payPlanData = Forms.PaymentPlanForm.Launch(thePaymentPlan);
                if (payPlanData != null)
                {
                    settingsData = SerializePayPlanData(payPlanData);

                    if (settingsData != null)
                    {
                        try
                        {
                            // The description is built from the bytes just serialized, not from
                            // the dialog's object, so it reflects exactly what is stored. A
                            // failure here is swallowed and still leaves success true with an
                            // empty description.
                            ReconstitutePaymentPlanData(settingsData, ref thePaymentPlan);
                            lineDescription = thePaymentPlan.BuildDescriptionString();
                        }
                        catch
                        {
                        }

                        success = true;
                    }
                }
            }
            catch (Exception exc)
            {
                System.Console.WriteLine("Error in GetRunSettingsString for Process Future Due Payment Plan: " + exc.Message);
            }

            return success;
        }

        /// <summary>
        /// Null settings return false without logging. Unreadable settings log an error and return
        /// false. Otherwise the result of ProcessFutureDuePaymentPlans is returned.
        /// </summary>
        public bool ProcessTask(byte[] settingsData, AddLogData addLogEntryCallback, LifePulse stillAliveCallback)
        {
            bool success = false;

            _logger = new StandardizedLogHandler(addLogEntryCallback);
            // The flag is reset so that an abort from an earlier run does not stop this one.
            _abortProcess = false;

            try
            {
                if (settingsData != null)
                {
                    PaymentPlanData thePaymentPlan = new PaymentPlanData();

                    if (ReconstitutePaymentPlanData(settingsData, ref thePaymentPlan))
                    {
                        // The callback is stored in a field so that CreatePayPlanProcedures can
                        // ping it during its loop. It is cleared once processing returns normally.
                        _stillAliveCallback = stillAliveCallback;

                        success = ProcessFutureDuePaymentPlans(thePaymentPlan);

                        _stillAliveCallback = null;
                    }
                    else
                    {
                        _logger.LogError("Unable to read the task settings.");
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.LogExceptionError("Unexpected exception occurred", exc);
            }

            return success;
        }

        public bool CheckUserRights()
        {
              return  Password.CheckRights(Common.Security.EPermission.LaunchScheduledTasks);
        }

        #endregion

        /// <summary>
        /// The object is written as XML into a memory stream and the bytes are returned. Any
        /// failure is printed to the console and gives null, which GetRunSettingsString treats as
        /// no settings.
        /// </summary>
        public byte[] SerializePayPlanData(PaymentPlanData theData)
        {
            byte[] serializedPaymentPlanData = null;

            try
            {
                XmlSerializer paymentPlanSerializer = new XmlSerializer(theData.GetType());
                System.IO.MemoryStream outputStream = new System.IO.MemoryStream();
                XmlTextWriter xmlWriter = new XmlTextWriter(outputStream, Encoding.UTF8);

                if (xmlWriter.Settings != null)
                {
                    xmlWriter.Settings.OmitXmlDeclaration = true;
                    xmlWriter.Settings.NamespaceHandling = NamespaceHandling.OmitDuplicates;
                }

                // Passing a namespace list that holds only an empty qualified name keeps
                // XmlSerializer from adding its default xsi and xsd namespace declarations to the
                // root element.
                paymentPlanSerializer.Serialize(xmlWriter, theData, new XmlSerializerNamespaces(new XmlQualifiedName[] { XmlQualifiedName.Empty }));
                // The writer is flushed before ToArray so that any buffered XML reaches the stream
                // and ends up in the returned bytes.
                xmlWriter.Flush();
                serializedPaymentPlanData = outputStream.ToArray();
                xmlWriter.Close();
            }
            catch (Exception exc)
            {
                System.Console.WriteLine("There was an error generating the settings XML string : " + exc.Message);
            }

            return serializedPaymentPlanData;
        }

        /// <summary>
        /// On success this replaces the caller's object with the deserialized one and returns true.
        /// On failure it prints the error and leaves the ref argument untouched.
        /// </summary>
        private static bool ReconstitutePaymentPlanData(byte[] serializeData, ref PaymentPlanData agingData)
        {
            bool result = false;

            try
            {
                using (System.IO.MemoryStream SerializedStream = new System.IO.MemoryStream(serializeData))
                {
                    XmlSerializer sr = new XmlSerializer(typeof(PaymentPlanData));

                    agingData = (PaymentPlanData)sr.Deserialize(SerializedStream);
                    result = true;
                }
            }
            catch (Exception exc)
            {
                System.Console.WriteLine("Error Reconstituting Future Due Payment Plan Update task: " + exc.Message);
            }

            return result;
        }

        /// <summary>
        /// This returns true when no rows qualify, because succeed starts as true. When rows exist,
        /// the result is whatever CreatePayPlanProcedures returned.
        /// </summary>
        public bool ProcessFutureDuePaymentPlans(PaymentPlanData theData)
        {
            bool succeed = true;

            using (Connection con = Persist.Core.Manager.GetNewConnection())
            {
                con.Open();

                LoadPayPlanRecords(con, theData);
                // Only the rows from LoadPayPlanRecords are charged. This second query only
                // reports the plans that its opposite payment count condition kept out.
                LogExcludedPayPlanRecords(con, theData);

                if (_payPlanRecords != null && _payPlanRecords.Count > 0)
                {
                    Persist.EntityCollection<ProviderRecord> providerRecordList = ProviderRecord.LoadByType(Common.Progress.EResourceType.Provider, con);
                    Persist.EntityCollection<DefClaimFormatRecord> definitionRecList = Persist.EntityCollection<DefClaimFormatRecord>.LoadAll(con);

                    succeed = CreatePayPlanProcedures(con, theData, providerRecordList, definitionRecList);

                    if (succeed)
                    {
                        // The ledger window is refreshed only after the transaction has committed.
                        Rallato.Shared.Legacy.LegacyFuncs.RefreshLegacyWindow(Common.EPelneroModule.Ledger);
                    }
                    else
                    {
                        succeed = false;
                        _logger.LogError("Error creating PayPlanProcedures");
                    }
                }
            }

            return succeed;
        }

        #region Helper Methods

        /// <summary>
        /// The join filters are built first, followed by the shared conditions. A plan must be
        /// automatic (autoflag &gt; 0), still have a balance (total &gt; totalcharges) and have
        /// started charging by ChargeDate. Its last charge must be missing or earlier than the
        /// first day of ChargeDate's month, so a plan is charged at most once per calendar month.
        /// The payment count test is the only part that isFor Excluded flips.
        /// </summary>
        private string GetWhereClause(DateTime ChargeDate, PaymentPlanData theData, bool isForExcluded)
        {
            System.Text.StringBuilder innerClause = new System.Text.StringBuilder();

            // This gives the first day of ChargeDate's month. For example, on day 17,
            // daysToSubtract is 16 and the comparison date becomes day 1 of the same month.
            int daysToSubtract = ChargeDate.Day - 1;
           DateTime dateToCompareBillingDateTo = ChargeDate;
          dateToCompareBillingDateTo = dateToCompareBillingDateTo.AddDays(-daysToSubtract);

            innerClause.Append(GetPatientProviderJoinClause(theData));

            innerClause.Append(GetBillingTypeJoinClause(theData));

            innerClause.Append(" WHERE p.autoflag > 0" +
                " AND p.total > p.totalcharges AND ABS(p.totalchargesnum) ");

            // These two ranges split the absolute payment count at 120. Counts up to 120 are
            // processed and counts of 121 or more are reported as excluded.
            innerClause.Append((isForExcluded == true ? "> 120" : "< 121"));

            innerClause.Append(" AND p.firstchargedate <= ");
            innerClause.Append(PORep.FamilyFile.SmallPatientRecord.GetSQLDateString(ChargeDate));

            innerClause.Append(" AND (p.lastchargedate IS null OR p.lastchargedate < ");
            innerClause.Append(PORep.FamilyFile.SmallPatientRecord.GetSQLDateString(dateToCompareBillingDateTo));
            innerClause.Append(")");

            return innerClause.ToString();
        }

        /// <summary>
        /// Single quotes are doubled for SQL string literals, so a'b becomes a''b. Null passes
        /// through unchanged.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Provider filtering applies only when AllProviders is false and the list is not empty. If
        /// the list is empty, no provider filter is added. The patient join also requires g.patId =
        /// g.guarId, so it matches the guarantor's own patient row. For example, ids A and B give
        /// "p.provId IN ('A','B')".
        /// </summary>
        private string GetPatientProviderJoinClause(PaymentPlanData theData)
        {
            string resultClause = string.Empty;

            if (theData.AllProviders == false && theData.ProviderList.Count > 0)
            {
                bool firstTime = true;

                resultClause = " JOIN admin.patient g ON p.guarId = g.guarId AND g.patId = g.guarId AND p.provId IN (";
                foreach (string provId in theData.ProviderList)
                {
                    if (firstTime == true)
                    {
                        firstTime = false;
                    }
                    else
                    {
                        resultClause += ",";
                    }
                    resultClause += "'" + EscapeSqlText(provId) + "'";
                }
                resultClause += ") ";
            }

            return resultClause;
        }

        /// <summary>
        /// This follows the same rule as the provider join. Each byte code is written as a quoted
        /// literal, so codes 3 and 7 give "a.billingType IN ('3','7')". With AllBillingTypes set,
        /// or with an empty list, there is no join.
        /// </summary>
        private string GetBillingTypeJoinClause(PaymentPlanData theData)
        {
            string resultClause = string.Empty;

            if (theData.AllBillingTypes == false && theData.BillingTypeList.Count > 0)
            {
                bool firstTime = true;

                resultClause = " JOIN admin.aging a ON p.guarId = a.guarId AND a.billingType IN (";
                foreach (byte btId in theData.BillingTypeList)
                {
                    if (firstTime == true)
                    {
                        firstTime = false;
                    }
                    else
                    {
                        resultClause += ",";
                    }
                    resultClause += "'" + btId + "'";
                }
                resultClause += ") ";
            }

            return resultClause;
        }

        /// <summary>
        /// The payplan columns are selected together with each row's procedure code id and its
        /// do-not-bill-insurance flag, through the join on adacode. Failures are logged rather than
        /// thrown.
        /// </summary>
        private void LoadPayPlanRecords(Connection con, PaymentPlanData theData)
        {
            try
            {
                if (con != null)
                {
                    string whereClause = GetWhereClause(System.DateTime.Today, theData, false);
                    string selectQuery = "Select ";
                    selectQuery += GetPayPlanRecDatabaseTable();
                    selectQuery += ", c.proccodeid, c.donotbillinsflag";
                    selectQuery += " from admin.payplan p ";
                    selectQuery += "JOIN admin.proccode c ON c.adacode = p.proccode ";
                    selectQuery += whereClause;
                    _payPlanRecords = Persist.EntityCollection<PayPlanRecord>.PopulatedCollection(con.ExecuteSQLQuerySelect<PayPlanRecord>(selectQuery));
                }
            }
            catch (Exception exc)
            {
                _logger.LogExceptionError("Error loading pay plan records.", exc);
            }
        }

        private void LogExcludedPayPlanRecords(Connection con, PaymentPlanData theData)
        {
            try
            {
                if (con != null)
                {
                    string whereClause = GetWhereClause(System.DateTime.Today, theData, true);
                    // DISTINCT on patid produces one info line per patient, however many of that
                    // patient's plans are excluded.
                    string selectQuery = "Select DISTINCT p.patid";
                    selectQuery += " from admin.payplan p ";
                    selectQuery += "JOIN admin.proccode c ON c.adacode = p.proccode ";
                    selectQuery += whereClause;
                    Persist.EntityCollection<PayPlanRecord> invalidPayPlans = Persist.EntityCollection<PayPlanRecord>.PopulatedCollection(con.ExecuteSQLQuerySelect<PayPlanRecord>(selectQuery));
                    if(invalidPayPlans != null && invalidPayPlans.Count > 0)
                    {
                        foreach(PayPlanRecord invalidPayPlan in invalidPayPlans)
                        {
                            _logger.LogInfo(string.Format("Patient with ID {0} has pay plan records with more than 120 payments", invalidPayPlan.PatientId));
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.LogExceptionError("Error loading excluded pay plan records.", exc);
            }
        }

        private string GetPayPlanRecDatabaseTable()
        {
            return "p.Patid, p.Guarid, p.Provid, p.Payplandate, p.Total, p.Chargeamt, " +
                "p.Firstchargedate, p.Initcharge, p.Lastchargedate, p.Lastcharge, " +
                "p.Totalcharges, p.Proccode, p.Totalchargesnum, p.Chargesmadenum, " +
                "p.Chargesremnum, p.Autoflag, p.Payplantype";
        }

        /// <summary>
        /// This builds the SET list from every column of the record. Dates are written as yyyy/M/d
        /// strings, and text values go through EscapeSqlText.
        /// </summary>
        private string GetUpdatePayPlanRecDatabaseTable(PayPlanRecord payPlanRec)
        {
            return "Patid = "+  payPlanRec.PatientId.ToString() +
                " , Guarid = " + payPlanRec.GuarantorId.ToString() +
                " , Provid = '" + EscapeSqlText(payPlanRec.ProviderId.ToString()) + "'" +
                " , Payplandate = '" + payPlanRec.PayPlanDate.ToString("yyyy/M/d") + "'" +
                " , Total = " + payPlanRec.Total.ToString() +
                " , Chargeamt = " + payPlanRec.ChargeAmount.ToString() +
                " , Firstchargedate = '" + payPlanRec.Firstchargedate.ToString("yyyy/M/d") + "'" +
                " , Initcharge = " + payPlanRec.Initcharge.ToString() +
                " , Lastchargedate = '" + payPlanRec.Lastchargedate.ToString("yyyy/M/d") + "'" +
                " , Lastcharge = " + payPlanRec.Lastcharge.ToString() +
                " , Totalcharges = " + payPlanRec.Totalcharges.ToString() +
                " , Proccode = '" + EscapeSqlText(payPlanRec.Proccode.ToString()) + "'" +
                " , Totalchargesnum = " + payPlanRec.Totalchargesnum.ToString() +
                " , Chargesmadenum = " + payPlanRec.Chargesmadenum.ToString() +
                " , Chargesremnum = " + payPlanRec.Chargesremnum.ToString() +
                " , Autoflag = " + payPlanRec.Autoflag.ToString() +
                " , Payplantype = " + payPlanRec.Payplantype.ToString();
        }

        /// <summary>
        /// Every record is handled inside one transaction. The first failure, abort or exception
        /// stops the loop and rolls back all procedures, payplan updates and claims from this run.
        /// The transaction is committed only when every record succeeds.
        /// </summary>
        private bool CreatePayPlanProcedures(Connection con, PaymentPlanData theData,
            Persist.EntityCollection<ProviderRecord> providerRecordList, Persist.EntityCollection<DefClaimFormatRecord> definitionRecList)
        {
            bool success = true;

            int ctr = 0;

            try
            {
                con.BeginTransaction();

                foreach (PayPlanRecord payPlanRec in _payPlanRecords)
                {
                    if (_abortProcess)
                    {
                        _logger.LogError("Process was abort by user.");
                        success = false;
                        break;
                    }

                    // The counter is tested before it is incremented, so the keep-alive fires on
                    // records 0, 101, 202 and so on. After a full run, ctr equals the number of
                    // records, and that is the count logged on commit.
                    if (ctr++ % 101 == 0 && _stillAliveCallback != null)
                    {
                        _stillAliveCallback();
                    }

                    // Create a container for the procedure, and set the properties.
                    Patient thePatient = new Patient(payPlanRec.PatientId);
                    // A completed procedure with default tooth numbers and claim type is set up
                    // for the procedure code that LoadPayPlanRecords joined in.
                    ProcedureContainer procContainer = ProcedureContainer.SetupCreateContainer(thePatient, payPlanRec.ProcCodeId, Common.Progress.EChartStatus.Completed, default(ERallatoToothNumber), default(ERallatoToothNumber), default(Common.Claims.EClaimInsType));

                    success = FillProcWithPayPlanValues(procContainer, payPlanRec);
                    if (!success)
                    {
                        break;
                    }

                    // Create the procedure.
                    DBOpResult opResult = procContainer.DbAdd(con, thePatient, procContainer.ProviderId, false);
                    // SuccessWithNoCommit is also accepted, because the commit happens only after
                    // the loop has finished.
                    if (opResult.Result != EDBResult.Success && opResult.Result != EDBResult.SuccessWithNoCommit)
                    {
                        _logger.LogError("Error creating payment plan procedure " + opResult.AdditionalInfoText);
                        success = false;
                    }
                    else
                    {
                        // Update the PayPlan table for the charge.
                        success = UpdatePayPlanRecord(con, procContainer, payPlanRec);

                        if (success)
                        {
                            success = CreatePayPlanInsClaim(con, theData, payPlanRec, procContainer, thePatient, providerRecordList, definitionRecList);
                        }
                    }

                    if (!success)
                    {
                        break;
                    }
                }

                // Commit or rollback the changes.
                if (success)
                {
                    con.Commit();
                    _logger.LogInfo(string.Format("{0} records processed.", ctr));
                }
                else
                {
                    con.Rollback();
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.Message);
                success = false;
                con.Rollback();
                _logger.LogExceptionError("Error", exc);
            }

            return success;
        }

        /// <summary>
        /// This returns true without creating anything unless four conditions hold: claims were
        /// requested, Autoflag is 2, the procedure may be billed to insurance, and the patient has
        /// primary dental insurance. Once a claim is attempted, every step must succeed: filling,
        /// saving, linking the ClaimId back onto the procedure, and creating the report record. If
        /// any step fails, success stays false and the whole run rolls back.
        /// </summary>
        private bool CreatePayPlanInsClaim(Connection con, PaymentPlanData theData, PayPlanRecord payPlanRec,
            ProcedureContainer procContainer, Patient thePatient, Persist.EntityCollection<ProviderRecord> providerRecordList,
            Persist.EntityCollection<DefClaimFormatRecord> definitionRecList)
        {
            bool success = false;
            try
            {
                if (theData.CreateInsuranceClaims && payPlanRec.Autoflag == 2 && !procContainer.DonotBillToInsurance && thePatient.HasPrimaryDentalIns)
                {
                    InsuranceClaim insClaim = new InsuranceClaim();
                    byte insPolicyCountToUse = 0;
                    if (insClaim.FillClaimRecord(providerRecordList, thePatient, procContainer,
                            payPlanRec.ProviderId, DateTime.Now, insPolicyCountToUse))
                    {
                        if (insClaim.Save(con, procContainer))
                        {
                            procContainer.ClaimId = insClaim.ClaimId;
                            DBOpResult opResult = procContainer.DbUpdate(con, thePatient, true, false);
                            if (opResult.Result == EDBResult.Success)
                            {
                                short outEntriesCreated = 0;
                                success = insClaim.CreateReportRecord(con, definitionRecList, thePatient, outEntriesCreated);
                            }
                        }
                    }
                }
                else
                {
                    success = true;
                }
            }
            catch (Exception exc)
            {
                _logger.LogExceptionError("Exception in CreatePayPlanInsClaim", exc);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// The charge is the smaller of the remaining balance and the plan's charge amount. For
        /// example, with Total 500, Totalcharges 450 and ChargeAmount 100, the amount is 50. The
        /// return value comes from SetProviderIdForNewProcedure, and false from it stops the run.
        /// </summary>
        private bool FillProcWithPayPlanValues(ProcedureContainer procContainer, PayPlanRecord payPlanRec)
        {
            decimal remAmount = payPlanRec.Total - payPlanRec.Totalcharges;

            if (remAmount < payPlanRec.ChargeAmount)
            {
                procContainer.Amount = remAmount;
            }
            else
            {
                procContainer.Amount = payPlanRec.ChargeAmount;
            }

            bool isnewProceedure = procContainer.SetProviderIdForNewProcedure(payPlanRec.ProviderId);
            procContainer.DonotBillToInsurance = payPlanRec.DoNotBillIns;
            return isnewProceedure;
        }

        private bool UpdatePayPlanRecord(Connection con, ProcedureContainer procedure, PayPlanRecord payPlanRec)
        {
            // The last charge date and amount move forward only when this procedure is dated later
            // than the stored last charge.
            if (procedure.Date > payPlanRec.Lastchargedate)
            {
                payPlanRec.Lastchargedate = procedure.Date;
                payPlanRec.Lastcharge = procedure.Amount;
            }

            payPlanRec.Totalcharges += procedure.Amount;
            payPlanRec.Chargesmadenum += 1;

            // The remaining count is worked out in whole cents to avoid fractional division. For
            // example, with Total 500.00, Totalcharges after this charge 450.00 and ChargeAmount
            // 30.00, leftover is 5000 and chargeAmt is 3000. Then 5000/3000 gives 1, and the
            // remainder of 2000 adds 1, for a result of 2. A charge amount of zero leaves the
            // count at 0.
            int leftover = (int)((payPlanRec.Total - payPlanRec.Totalcharges) * 100);
            int chargesremnum = 0;
            int chargeAmt = (int)(payPlanRec.ChargeAmount * 100);
            if(chargeAmt != 0)
            {
                chargesremnum = leftover/chargeAmt;    //Due to values of float that are split out into cents
            }
            if(chargeAmt != 0 && leftover % chargeAmt > 0)
            {
                chargesremnum += 1;
            }
            // The count is capped at the plan's total number of charges before it is narrowed to a
            // byte.
            if (chargesremnum > payPlanRec.Totalchargesnum)
            {
                chargesremnum = payPlanRec.Totalchargesnum;
            }
            payPlanRec.Chargesremnum = (byte)chargesremnum;

            return UpdatePaymentPlanRec(con, payPlanRec);
        }

        /// <summary>
        /// The row is matched by patient id and provider id. A failure is printed to the console
        /// only, not logged, and returns false, which rolls back the whole run.
        /// </summary>
        private bool UpdatePaymentPlanRec(Connection con, PayPlanRecord payPlanRec)
        {
            bool succeed = true;
            string updateQuery = "UPDATE admin.payplan SET ";
            updateQuery += GetUpdatePayPlanRecDatabaseTable(payPlanRec);
            updateQuery = updateQuery += " WHERE Patid = " + payPlanRec.PatientId.ToString();
            updateQuery = updateQuery + " AND Provid = '" + EscapeSqlText(payPlanRec.ProviderId.ToString()) + "'";

            try
            {
                con.ExecuteSQLQuerySelect<PayPlanRecord>(updateQuery);
            }
            catch (Exception exc)
            {
                succeed = false;
                System.Console.WriteLine(exc.Message);
            }

            return succeed;
        }
        #endregion Helper Methods

        #region Implements

        /// <summary>
        /// This only sets the flag. The current record finishes, then the next loop iteration sees
        /// the flag and rolls back everything done so far.
        /// </summary>
        void IAbortableRecurringTaskManager.AbortHandler(object sender, EventArgs e)
        {
            _abortProcess = true;
        }
        #endregion Implements
    }
}
