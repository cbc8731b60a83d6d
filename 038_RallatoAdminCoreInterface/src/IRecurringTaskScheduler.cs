/*
 * Remote contract for the daily task run time. The getter returns a nullable TimeSpan, so callers
 * must handle null.
 */
namespace Rallato.AdminCore.Interface {
  using System;
  using System.ServiceModel;
    
  [ServiceContract]
  public interface IRecurringTaskScheduler {
    [OperationContract]
    bool ScheduleTaskEngineRun(TimeSpan TimeOfDay);

    [OperationContract]
    bool UnscheduleTaskEngineRun();

    [OperationContract]
    TimeSpan? GetCurrentTaskEngineRunTime();
  }
}
