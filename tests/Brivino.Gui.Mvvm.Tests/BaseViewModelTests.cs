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
}
