/*
 * Implements the ISnapshot service contract. Each operation builds a ServerFunctions for the given
 * client id, runs one snapshot or backup task on it, and turns exceptions into a logged false or
 * error code. While a task runs, the host hooks the task's progress, file-done and (for backups)
 * error events and relays them to every client registered through Subscribe. Subscribers live in
 * one static, lock-guarded list shared by all host instances. The progress-scaling fields are per
 * instance and are set before the task starts raising events.
 */
using System;
using System.Threading;
using System.ServiceModel;
using System.Collections.Generic;
using Rallato.Snapshot.Classes;

namespace Rallato.Snapshot.Server
{
    public class SnapshotHost : ISnapshot
    {
        /// <summary>
        /// Shared by every SnapshotHost instance, so a client subscribed through one instance
        /// receives events raised by any other. All access goes through lock(subscribers).
        /// </summary>
        static private readonly List<ISnapshotCallback> subscribers = new List<ISnapshotCallback>();         
        /// <summary>
        /// Number of sequential tasks one operation's progress is split across (1 or 2 here).
        /// SF_PercentUpdate reads it to scale each task's 0–100 into the overall range.
        /// </summary>
        private int progressParts;
        /// <summary>
        /// One-based index of the task now raising progress. It is advanced before the next task
        /// starts so that task's percentages land in the right slice.
        /// </summary>
        private int currentPart;

		
		public SnapshotHost()
		{
		}

		public bool IsServerAwake(string ClientId)
		{
			// Always true, so getting any reply is itself the signal that the host answered.
			return true;
		}

		public SnapshotListData RequestSnapshotList(string ClientId)
		{
			SnapshotListData listData = new SnapshotListData();
			try
			{
				ServerFunctions sf = new ServerFunctions(ClientId);
				listData.Snapshots = sf.GetListOfSnapshotFiles();
			}
			catch(Exception ex)
			{
				EventLogger.WriteToLog("Exception in RequestSnapshotList: " + ex.Message);
			}

			// Set even after an exception, which is only logged. Snapshots then keeps whatever a
			// new SnapshotListData holds.
			listData.returnValue = true;
			return listData;
		}

		public bool CreateSnapshot(string ClientId)
		{
			ServerFunctions sf = null;
			try
			{								
                sf = new ServerFunctions(ClientId);
                
                // Two stages: the backup copy fills 0–50 overall and the snapshot file fills
                // 50–100.
                progressParts = 2;
               
                // Handlers are attached before MakeBackupCopy so its events reach subscribers.
                sf.FileDone += new SnapshotFileDoneEventHandler(SF_FileDone);
                sf.PercentUpdate += new SnapshotPercentUpdateEventHandler(SF_PercentUpdate);
                currentPart = 1;
                FunctionStatus status = sf.MakeBackupCopy();
                DialogExitType dxs;
                // A backup that timed out still lets the snapshot file be built. Any other
                // non-success status skips it and counts as ABORT.
                if ((status == FunctionStatus.SUCCESS) ||(status == FunctionStatus.TimeoutOccurred))
				{
                    currentPart  = 2;
                    dxs = sf.CreateRallatoSnapFile();
				}	
                else 
                {
                    dxs = DialogExitType.ABORT;
                }
                // Removing a newly built delegate detaches the one added above, because delegates
                // compare equal by target and method.
                sf.PercentUpdate -= new SnapshotPercentUpdateEventHandler(SF_PercentUpdate);
                sf.FileDone -= new SnapshotFileDoneEventHandler(SF_FileDone);
                if (dxs == DialogExitType.SUCCESS)
                {
                    // Sends a final 100 to subscribers. Since currentPart equals progressParts
                    // here, SF_PercentUpdate passes it through as 100.
                    SF_PercentUpdate(this, 100);
                    return true;
                }
			}
			catch(Exception ex)
			{
				// Remove event handler when snapshot failed
				if (sf != null)
				{
					sf.PercentUpdate -= new SnapshotPercentUpdateEventHandler(SF_PercentUpdate);
                    sf.FileDone -= new SnapshotFileDoneEventHandler(SF_FileDone);
				}

				EventLogger.WriteToLog("Exception in CreateSnapshot: " + ex.Message);
			}
			
			// Reached when the final exit was not SUCCESS or after an exception was logged.
			return false;
		}

        private void SF_PercentUpdate(object sender, int percent)
        {
            int adjustedPercent;

            if (progressParts == 1)
            {
                adjustedPercent = percent;
            }
            else if ((currentPart == progressParts) && (percent == 100))
            {
                adjustedPercent = 100;
            }
            else
            {
                // The code doesn't work backwards, ie positive progress on the second
                // will give us the percentage complete on the first and second.
                int prevComplete = (100 / progressParts) * (currentPart - 1);
                // Earlier parts count as fully done, then this part adds its share. With two
                // parts, part 2 at 50% gives 50 + 25 = 75 and part 1 at 100% gives 0 + 50 = 50.
                // Integer division turns part 1 at 33% into 16.
                adjustedPercent = prevComplete + (percent / progressParts);
            }

            // Iterates a copy so callbacks run outside the lock. Only open channels are called,
            // and a client that throws is skipped so it cannot stop the others or the task.
            GetSubscribers().ForEach(callback =>
            {
                try
                {
                    if (((ICommunicationObject)callback).State == CommunicationState.Opened)
                    {
                        callback.OnSnapshotProgressEvent(adjustedPercent);
                    }
                } catch { }
            });
        }

        /// <summary>
        /// Relays a task's error text to open subscriber channels. Only RequestBackup and
        /// RestoreBackup attach it.
        /// </summary>
        private void SF_ErrorUpdate(object sender, string error)
        {
            GetSubscribers().ForEach(callback =>
            {
                try
                {
                    if (((ICommunicationObject)callback).State == CommunicationState.Opened)
                    {
                        callback.OnSnapshotErrorEvent(error);
                    }
                }
                catch { }
            });
        }

        private static List<ISnapshotCallback> GetSubscribers()
        {
            lock (subscribers)
            {
                // Copying under the lock lets Subscribe and Unsubscribe change the list while a
                // notification loop is still running.
                return new List<ISnapshotCallback>(subscribers);
            }
        }

        /// <summary>
        /// Forwards the name of each finished file to open subscriber channels, using the same
        /// pattern as SF_PercentUpdate.
        /// </summary>
        private void SF_FileDone(object sender, string fileName)
        {
            GetSubscribers().ForEach(callback =>
            {
                try
                {
                    if (((ICommunicationObject)callback).State == CommunicationState.Opened)
                    {
                        callback.OnSnapshotFileDoneEvent(fileName);
                    }
                }
                catch { }
            });
        }

        public bool RestoreSnapshot(string ClientId)
		{
			try
			{
                // Restore runs as a single task, so progress passes through unscaled.
                progressParts = 1;
                currentPart = 1;
                ServerFunctions sf = new ServerFunctions(ClientId);
		
                sf.FileDone += new SnapshotFileDoneEventHandler(SF_FileDone);
                sf.PercentUpdate += new SnapshotPercentUpdateEventHandler(SF_PercentUpdate);
				
				DialogExitType dxs = sf.RestoreRallatoSnapFile();
				
                sf.PercentUpdate -= new SnapshotPercentUpdateEventHandler(SF_PercentUpdate);
                sf.FileDone -= new SnapshotFileDoneEventHandler(SF_FileDone);

				if (dxs == DialogExitType.SUCCESS)
				{
                    SF_PercentUpdate(this, 100);
                    return true;
				}
            }
			catch(Exception ex)
			{
				EventLogger.WriteToLog("Exception in RestoreSnapshot: " + ex.Message);
			}
			
			return false;
		}

		public bool DeleteSnapshot(string ClientId)
		{
			try
			{
				ServerFunctions sf = new ServerFunctions(ClientId);
				// Only a SUCCESS exit counts; any other DialogExitType falls through to false.
				if (sf.DeleteRallatoSnapFile() == DialogExitType.SUCCESS)
				{
					return true;
				}
			}
			catch(Exception ex)
			{
				EventLogger.WriteToLog("Exception in DeleteSnapshot: " + ex.Message);
			}
			
			return false;
		}

		public bool PurgeSnapshot(string ClientId)
		{
			try
			{
                ServerFunctions sf = new ServerFunctions(ClientId);
                // Returns true whenever the purge call does not throw.
                sf.PurgeOlderSnapshotsOfSameType();
				return true;
			}
			catch(Exception ex)
			{
				EventLogger.WriteToLog("Exception in PurgeSnapshot: " + ex.Message);
			}
			
			return false;
		}
        
        // RequestBackup returns one of three integers indicating success/failure/timeout
        // Success = 0
        // Timeout = 1
        // Failure = 2
        public int RequestBackup(string ClientId)
		{
            // Declared outside the try so the catch can detach handlers from it.
            ServerFunctions sf = null;
            
            try
			{
                sf = new ServerFunctions(ClientId);
                
                progressParts = 1;
                currentPart = 1;
                
                sf.FileDone += new SnapshotFileDoneEventHandler(SF_FileDone);
                sf.PercentUpdate += new SnapshotPercentUpdateEventHandler(SF_PercentUpdate);
                sf.ErrorUpdate += new SnapshotErrorEventHandler(SF_ErrorUpdate);
                
                FunctionStatus status = sf.MakeBackupCopy();
                
                sf.ErrorUpdate -= new SnapshotErrorEventHandler(SF_ErrorUpdate);
                sf.PercentUpdate -= new SnapshotPercentUpdateEventHandler(SF_PercentUpdate);
                sf.FileDone -= new SnapshotFileDoneEventHandler(SF_FileDone);
                // Both SUCCESS and TimeoutOccurred push a final 100 to subscribers. Every other
                // status falls through to 2 without it.
                if (status == FunctionStatus.SUCCESS)
                {
                    SF_PercentUpdate(this, 100);
                    return 0;
                }
                else if (status == FunctionStatus.TimeoutOccurred)
                {
                    SF_PercentUpdate(this, 100);
                    return 1;
                }
			}
			catch(Exception ex)
			{
                EventLogger.WriteToLog("RequestBackup: " + ex.Message);
                // Remove event handler when backup failed
                if (sf != null)
                {
                    sf.ErrorUpdate -= new SnapshotErrorEventHandler(SF_ErrorUpdate);
                    sf.PercentUpdate -= new SnapshotPercentUpdateEventHandler(SF_PercentUpdate);
                    sf.FileDone -= new SnapshotFileDoneEventHandler(SF_FileDone);
                }
			}
            return 2;
		}

        /// <summary>
        /// The two public entry points decide whether the FCS file is included, and both share the
        /// private overload.
        /// </summary>
        public bool RestoreBackupIncludeFCS(string ClientId)
        {
            return RestoreBackup(ClientId, true);
        }

        public bool RestoreBackup(string ClientId)
        {
            return RestoreBackup(ClientId, false);
        }

        // Returns true/false for success/failure
        private bool RestoreBackup(string ClientId, bool IncludeFCSFile)
        {

            ServerFunctions sf = null;
            
            try
            {
                sf = new ServerFunctions(ClientId);
                
                progressParts = 1;
                currentPart = 1;
                
                sf.FileDone += new SnapshotFileDoneEventHandler(SF_FileDone);
                sf.PercentUpdate += new SnapshotPercentUpdateEventHandler(SF_PercentUpdate);
                sf.ErrorUpdate += new SnapshotErrorEventHandler(SF_ErrorUpdate);
                
                FunctionStatus status = sf.RestoreBackupCopy(IncludeFCSFile);
                
                sf.ErrorUpdate -= new SnapshotErrorEventHandler(SF_ErrorUpdate);
                sf.PercentUpdate -= new SnapshotPercentUpdateEventHandler(SF_PercentUpdate);
                sf.FileDone -= new SnapshotFileDoneEventHandler(SF_FileDone);
                // Only SUCCESS returns true; unlike RequestBackup, TimeoutOccurred counts as
                // failure here.
                if (status == FunctionStatus.SUCCESS)
                {
                    SF_PercentUpdate(this, 100);
                    return true;
                }
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLog("RestoreBackup: " + ex.Message);
                // Remove event handler when restore failed
                if (sf != null)
                {
                    sf.ErrorUpdate -= new SnapshotErrorEventHandler(SF_ErrorUpdate);
                    sf.PercentUpdate -= new SnapshotPercentUpdateEventHandler(SF_PercentUpdate);
                    sf.FileDone -= new SnapshotFileDoneEventHandler(SF_FileDone);
                }
            }
            return false;
        }

        public bool Subscribe()
        {
            try
            {
                // The callback channel belongs to the client making this call, so each client
                // subscribes for itself. Outside a service call OperationContext.Current is null,
                // and the resulting exception returns false.
                ISnapshotCallback callback = OperationContext.Current.GetCallbackChannel<ISnapshotCallback>();
                lock (subscribers)
                {
                    // Contains keeps one entry per channel, so repeated Subscribe calls do not
                    // duplicate events.
                    if (!subscribers.Contains(callback))
                    {
                        subscribers.Add(callback);
                    }
                }
                return true; 
            }
            catch
            {
                return false;
            }
        }

        public bool Unsubscribe()
        {
            try
            {
                ISnapshotCallback callback = OperationContext.Current.GetCallbackChannel<ISnapshotCallback>();
                lock (subscribers)
                {
                    // Unsubscribing a channel that was never added changes nothing and still
                    // returns true.
                    if (subscribers.Contains(callback))
                    {
                        subscribers.Remove(callback);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
