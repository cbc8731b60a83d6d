using System;
using System.Collections.Generic;
using Brivino.Gui.Mvvm;
using Xunit;

public class BaseViewModelTests
{
    class CountingInvoker : IInvoker
    {
        public int Calls;
        public void ExecuteOrInvoke(Action method) { Calls++; method(); }
    }

    class DeferringInvoker : IInvoker
    {
        public Action Pending;
        public void ExecuteOrInvoke(Action method) { Pending = method; }
    }

    [Fact]
    public void NotifiesListenersThroughTheInvokerAndSkipsItWithNone()
    {
        var invoker = new CountingInvoker();
        var vm = new BaseViewModel(invoker);
        vm.NotifyPropertyChanged("Unheard");
        Assert.Equal(0, invoker.Calls);

        var names = new List<string>();
        vm.PropertyChanged += (s, e) => names.Add(e.PropertyName);
        vm.NotifyPropertyChanged("Total");
        Assert.Equal(1, invoker.Calls);
        Assert.Equal(new[] { "Total" }, names);
    }

    [Fact]
    public void DropsADeferredNotificationWhoseListenerLeftBeforeItRan()
    {
        var invoker = new DeferringInvoker();
        var vm = new BaseViewModel(invoker);
        System.ComponentModel.PropertyChangedEventHandler listener = (s, e) => { };
        vm.PropertyChanged += listener;
        vm.NotifyPropertyChanged("Total");
        vm.PropertyChanged -= listener;

        Assert.Null(Record.Exception(() => invoker.Pending()));
    }
}
