using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Xunit;

/// <summary>
/// 140's service steps as OnStart runs them. Its signature checks stay in force: the tracker's ends OnStart,
/// SocketService's ends the socket start; the weekly jobs are scheduled behind them. The service object is made
/// without its constructor, which reads the entry assembly (none in the test runner's domain).
/// </summary>
public class DordeVoTests
{
    private static readonly Type Service = typeof(Rallato.Updater.DbAccessHelper).Assembly.GetType("DordeVo.DordeVo");

    private static object NewService()
    {
        return FormatterServices.GetUninitializedObject(Service);
    }

    private static object Call(object service, string method, params object[] args)
    {
        try
        {
            return Service.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(service, args);
        }
        catch (TargetInvocationException e)
        {
            throw e.InnerException;
        }
    }

    private static object Field(object service, string name)
    {
        return Service.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(service);
    }

    [Fact]
    public void StartStopsAtTheTrackersSignatureCheck()
    {
        var service = NewService();
        var e = Assert.Throws<InvalidOperationException>(() => Call(service, "ManualStart", new object[] { new[] { "/c" } }));
        Assert.Equal("Tracker is not signed", e.Message);
        Assert.Null(Field(service, "trackerHost"));
        Call(service, "ManualStop");
    }

    [Fact]
    public void SocketServiceIsLoadedByNameAndRefusedUnsigned()
    {
        var service = NewService();
        Call(service, "StartSocketService");
        Assert.Null(Field(service, "socketInstance"));
        Assert.Contains(AppDomain.CurrentDomain.GetAssemblies(), a => a.GetName().Name == "SocketService");
    }

    [Fact]
    public void WeeklyTrackingJobsAreScheduledOnMondayMorning()
    {
        var service = NewService();
        Call(service, "ScheduleEventTrackerJobs");
        var jobs = (IEnumerable)typeof(FluentScheduler.JobManager).GetField("jobs", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        var next = jobs.Cast<object>().Select(j => (DateTime?)j.GetType().GetProperty("Item2").GetValue(j)).ToList();
        Call(service, "ManualStop");

        Assert.Equal(new[] { "07:00", "07:03", "07:06", "07:08" }, next.Select(d => d.Value.ToString("HH:mm")).ToArray());
        Assert.All(next, d => Assert.Equal(DayOfWeek.Monday, d.Value.DayOfWeek));
        Assert.All(next, d => Assert.InRange(d.Value, DateTime.Now, DateTime.Now.AddDays(7)));
    }

    [Fact]
    public void ResolverLoadsNoUnsignedOrMissingAssembly()
    {
        var service = NewService();
        var dir = Service.GetProperty("AssemblyDirectory", BindingFlags.Static | BindingFlags.NonPublic);
        dir.SetValue(null, AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'));
        Service.GetProperty("AssemblyParentDirectory", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, dir.GetValue(null));

        Func<string, object> resolve = name => Call(service, "CurrentDomain_AssemblyResolve", null, new ResolveEventArgs(name));
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine((string)dir.GetValue(null), "PritaRex.WebSocketClient.dll")));
        Assert.Null(resolve("PritaRex.WebSocketClient, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null"));
        Assert.Null(resolve("NoSuchAssembly"));
        Assert.Null(resolve("SocketService.resources, Version=0.0.0.0, Culture=de, PublicKeyToken=null"));
    }
}
