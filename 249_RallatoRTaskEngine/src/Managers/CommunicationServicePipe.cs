/*
 * Calls the recurring task scheduler service through a TCP proxy to the server address on a fixed
 * port. Each public operation builds a new proxy through GetCommunicationServicePipe, opens it,
 * makes one call and closes it, so no connection state is kept between calls. Errors are written
 * to the console and become a null, false or unscheduled result.
 */
namespace Rallato.RTask.Engine.Managers
{
	using System;
	using Rallato.AdminCore.Interface;
	using Rallato.Shared.Nondb;
	public class CommunicationServicePipe
	{
		internal RallatoTCPProxy<IRecurringTaskScheduler> GetCommunicationServicePipe()
		{
			try
			{
				return new RallatoTCPProxy<IRecurringTaskScheduler>(RegFuncs.GetServerIpAddress(), 6607, "RecurringScheduledTasks");

			}
			catch (Exception ex)
			{
				Console.WriteLine("There was an error finding the Recurring task process : " + ex.Message);
			}
			return null;
		}

		public TimeSpan? GetRecurringTaskRunTime()
		{
			var startTime = (TimeSpan?) null;
			try
			{
				var pipeFlow = GetCommunicationServicePipe();
				// The call and the close both sit inside the null check, so an exception before
				// them leaves the default result in place.
				pipeFlow.CreateProxy();
				if(pipeFlow.Proxy != null)
				{
					startTime = pipeFlow.Proxy.GetCurrentTaskEngineRunTime();
					pipeFlow.CloseProxy();
				}

			}
			catch (Exception ex)
			{
				Console.WriteLine("An exception was caught in GetRecurringTaskRunTime defaulting to unscheduled  : " + ex.Message);
			}
			return startTime;
		}


		public bool ScheduleTaskEngineRunTime(TimeSpan? startTime)
		{
			var scheduled = false;
			try
			{
				var pipeFlow = this.GetCommunicationServicePipe();
				pipeFlow.CreateProxy();
				if (pipeFlow.Proxy != null)
				{
					var proxy = pipeFlow.Proxy;
					// A null start time clears the schedule instead of setting one.
					if(startTime == null)
					{
						scheduled = proxy.UnscheduleTaskEngineRun();
					}
					else
					{
						scheduled = proxy.ScheduleTaskEngineRun(((TimeSpan)startTime));
					}
					pipeFlow.CloseProxy();
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("error in schedule proxy : " + ex.Message);
			}
			return scheduled;
		}

		internal bool IsServiceRunning()
		{
			bool serviceRunning = false;
			try
			{
				RallatoTCPProxy<IRecurringTaskScheduler> pipeFlow = GetCommunicationServicePipe();
				pipeFlow.CreateProxy();
				if (pipeFlow.Proxy != null)
				{
					// The returned time is ignored, because a completed round trip is what shows
					// the service is running.
					pipeFlow.Proxy.GetCurrentTaskEngineRunTime();
					pipeFlow.CloseProxy();
					serviceRunning = true;
				}

			}
			catch (Exception e)
			{
				Console.WriteLine("[E]Unable to create viabile connection to Pelnero Communitication Service : " + e.Message);
			}

			return serviceRunning;
		}

	}
}
