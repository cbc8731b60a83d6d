/*
 * Relays changes to one patient and its progress items to broker subscribers as form operations,
 * and remembers the last payload sent for each subscription key. The constructor hooks two change
 * events. The patient handler maps the change reason to an operation type, and the items handler
 * gathers the identifiers of changed procedures and clinical notes. Both send through the
 * overridden Execute, which notifies the base broker and then records or clears the payload under
 * its key. Subscribe replays that stored payload to a newly registered callback, so a view that
 * subscribes after a broadcast still gets the latest value.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Broker;
using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist;

namespace Rallato.Chart
{
    class OldChartBroker : BaseIntegrationBroker
    {
        //a record of last notification value, the chart's broker is treated as a temporal object
        //When something is broadcasted it may not be handled yet; this keeps the last notification for later subscribers
        Dictionary<SubscriptionKey, object[]> _lastNotificationData = new Dictionary<SubscriptionKey, object[]>();

        #region CTOR
        /// <summary>
        /// Both event subscriptions are made here, so the patient must have Progress.Items
        /// available.
        /// </summary>
        internal OldChartBroker(Patient patient)
        {
            _patient = patient;
            patient.InfoChangedEvent += new InfoChanged(Patient_InfoChangedEvent);
            patient.Progress.Items.InfoChangedEvent += new InfoChanged(Items_InfoChangedEvent);
        }
        #endregion

        #region Event Handlers

        private void Patient_InfoChangedEvent(object changedObject, POAEventArgs e)
        {
            // A valid patient sends its identifier; otherwise the payload is a single empty
            // string, so subscribers still get a notification on the same key.
            if (_patient.IsValid)
            {
                EOperationType actType = ToOperationString(e.Reason, e.Specifics);
                Execute(new SubscriptionKey(EViewOperationType.FormOperation, actType, EEntityType.Patient), new object[] { _patient.PatientIdentifier });
            }
            else
            {
                EOperationType actType = ToOperationString(e.Reason, e.Specifics);
                Execute(new SubscriptionKey(EViewOperationType.FormOperation, actType, EEntityType.Patient), new object[] { string.Empty });
            }
        }

        private EEntityType GetEntityTypeFormPOEventArgs(POAEventArgs pe, EEntityType defaultValue)
        {
            // Only the first modified object decides the type, and a null list or any other object
            // type leaves the default; for example [ProcedureContainer, ClinicalNoteContainer]
            // gives ProgressItem.
            EEntityType type = defaultValue;
            if (pe.ModifiedObjects != null)
            {
                if (pe.ModifiedObjects[0] is ClinicalNoteContainer)
                {
                    type = EEntityType.ClinicalNote;
                }
                else if (pe.ModifiedObjects[0] is ProcedureContainer)
                {
                    type = EEntityType.ProgressItem;
                }
                else if (pe.ModifiedObjects[0] is ToothChangeInfo)
                {
                    type = EEntityType.DentitionInfo;
                }
            }

            return type;
        }

        private EOperationType ToOperationString(EInfoChangedReason eReason,EPOAEventSpecifics eSpecific)
        {
            // Action and newPatient give Added, and patientDeleted gives Deleted; every other
            // reason gives Changed, because each branch of the inner switch on specifics returns
            // Changed.
            switch (eReason)
            {
                case EInfoChangedReason.Action:
                case EInfoChangedReason.newPatient:
                    {
                        return EOperationType.Added;
                    }
                case EInfoChangedReason.patientDeleted:
                    {
                        return EOperationType.Deleted;
                    }
                case EInfoChangedReason.ProcedureChanged:
                default:
                    {
                        switch (eSpecific)
                        {
                            case EPOAEventSpecifics.ProcExperimentalStatusModified:
                                {
                                    return EOperationType.Changed;
                                }
                            case EPOAEventSpecifics.ProcCanceledStatusModified:
                                {
                                    return EOperationType.Changed;
                                }
                            case EPOAEventSpecifics.InsurancePlanCoverageStatusChanged:
                                {
                                    return EOperationType.Changed;
                                }
                            default:
                                {
                                    return EOperationType.Changed;
                                }
                        }
                    }
            }
        }

        private void Items_InfoChangedEvent(object changedObject, Rallato.POAssist.POAEventArgs e)
        {
            if (e.ModifiedObjects != null)
            {
                List<string> procedures = new List<string>();
                List<string> notes = new List<string>();

                // Objects that are not progress-item containers, and containers that are neither
                // procedures nor notes, are skipped.
                foreach (object gItem in e.ModifiedObjects)
                {
                    if (gItem is IProgressItemContainer)
                    {
                        // Only the low 32 bits of the identifier are kept; for example 0x100000005
                        // becomes 5 and is sent as the string "5".
                        long itemid = (gItem as IProgressItemContainer).UniqueIdentifier & 0xFFFFFFFFL;
                        if (gItem is ProcedureContainer)
                        {
                            procedures.Add(itemid.ToString());
                        }
                        else if (gItem is ClinicalNoteContainer)
                        {
                            notes.Add(itemid.ToString());
                        }
                    }
                }

                // There is one Execute per entity type, and only for a non-empty list, so a change
                // touching both kinds yields two notifications, procedures first.
                if (procedures.Count > 0)
                {
                    Execute(new SubscriptionKey(EViewOperationType.FormOperation, EOperationType.Changed, EEntityType.ProgressItem), procedures.ToArray());
                }

                if (notes.Count > 0)
                {
                    Execute(new SubscriptionKey(EViewOperationType.FormOperation, EOperationType.Changed, EEntityType.ClinicalNote), notes.ToArray());
                }
            }
        }
        #endregion

        #region IBroker Implementation

        public override bool Subscribe(SubscriptionKey key, RallatoSubscriptionEvent callback)
        {
            // Replay happens only when the base registration succeeded.
            bool result = base.Subscribe(key, callback);
            //iterate stored notification values if matching found
            if (result == true)
            {
                foreach (SubscriptionKey storedKey in _lastNotificationData.Keys)
                {
                    // Keys are matched with the == operator, the same comparison Execute uses when
                    // storing.
                    if (storedKey == key)
                    {
                        // The new callback gets the stored payload immediately, before Subscribe
                        // returns.
                        DynamicInvoke(key,callback,_lastNotificationData[storedKey]);
                    }
                }
            }

            return result;
        }

        public override void Execute(SubscriptionKey key, object[] param)
        {
            // Subscribers are notified before the payload is recorded.
            base.Execute(key, param);

            //store notification last value
            lock (_lastNotificationData)
            {
                SubscriptionKey realKey=null;
                // The existing dictionary key matched by == is reused, so its entry is replaced
                // rather than a second key being added.
                foreach (SubscriptionKey storedKey in _lastNotificationData.Keys)
                {
                    if (storedKey == key)
                    {
                        realKey = storedKey;
                        break;
                    }
                }
                if (realKey == null)
                {
                    // A null payload clears the stored value instead of recording it, so later
                    // subscribers get no replay for that key.
                    if (param != null)
                    {
                        _lastNotificationData[key] = param;
                    }
                    else
                    {
                        _lastNotificationData.Remove(key);
                    }
                }
                else
                {
                    if (param != null)
                    {
                        _lastNotificationData[realKey] = param;
                    }
                    else
                    {
                        _lastNotificationData.Remove(realKey);
                    }
                }
            }
        }
        #endregion

        #region Class fields
        /// <summary>
        /// The patient passed to the constructor; the patient handler reads its validity and
        /// identifier.
        /// </summary>
        Patient _patient;
        #endregion
    }
}
