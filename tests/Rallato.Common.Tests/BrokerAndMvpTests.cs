using System.Windows.Forms;
using Rallato.Common.Broker;
using Rallato.Common.MVPCore;
using Rallato.Common.MVPCore.Commands;
using Rallato.Common.MVPCore.Forms;
using Xunit;

namespace Rallato.Common.Tests
{
    public class BrokerAndMvpTests
    {
        class ModuleBroker : StandardBroker { }

        class ClosePresenter : Presenter<FormView>
        {
            public bool Allow; public DialogResult? Finished;
            public ClosePresenter(FormView view) : base(view) { }
            public override bool CanFinish() => Allow;
            public override void OnInteractionFinished(DialogResult r) { Finished = r; base.OnInteractionFinished(r); }
        }

        [Fact]
        public void BrokerRoutesRequestsThroughGateKeeperAndNotifiesOthers()
        {
            var broker = new ModuleBroker();
            Assert.True(broker.RegisterNewSubscription("Patient", StandardBroker.QueryOperation,
                (k, op, items) => new BrokerRequestResult(EBrokerRequestResult.Success)));
            Assert.False(broker.RegisterNewSubscription("Patient", StandardBroker.QueryOperation, (k, op, i) => null));
            Assert.Equal(EBrokerRequestResult.Success, broker.MakeRequest(this, "Patient", "Query", null).Results[0].Result);
            Assert.Equal(EBrokerRequestResult.RequestHandlerNotFound, broker.MakeRequest(this, "Patient", "Add", null).Results[0].Result);
            broker.RegisterRequestGateKeeper("Patient", (s, k, op, items) => items != null);
            Assert.Equal(EBrokerRequestResult.RequestDenied, broker.MakeRequest(this, "Patient", "Query", null).Results[0].Result);

            int heard = 0, self = 0;
            SubscriptionListener mine = (k, op, items) => { self++; return true; };
            broker.SubscribeToNotify("Patient", (k, op, items) => { heard += items.Length; return true; });
            broker.SubscribeToNotify("Patient", mine);
            broker.Execute("Patient", StandardBroker.UpdateOperation, new object[] { 1, 2 }, mine);
            Assert.Equal((2, 0), (heard, self));
        }

        class IntegrationBroker : BaseIntegrationBroker { }

        class ClosedPanel : Control { public void Heard(SubscriptionKey key, object[] data) { } }

        [Fact]
        public void IntegrationBrokerStillNotifiesTheSubscriberAfterAClosedOne()
        {
            var broker = new IntegrationBroker();
            var key = new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.Changed);
            var panel = new ClosedPanel();
            int heard = 0;
            broker.Subscribe(key, panel.Heard);
            broker.Subscribe(key, (k, data) => heard++);
            panel.Dispose();
            broker.Execute(key, null);
            Assert.Equal(1, heard);
        }

        [Fact]
        public void PresenterDecidesWhetherItsFormMayClose()
        {
            using (var view = new FormView())
            {
                var presenter = new ClosePresenter(view);
                view.Show();
                view.Close();
                Assert.True(view.Visible);
                Assert.Null(presenter.Finished);
                presenter.Allow = true;
                view.DialogResult = DialogResult.OK;
                view.Close();
                Assert.Equal(DialogResult.OK, presenter.Finished);
            }
        }

        [Fact]
        public void CommandBindingEnablesAndRunsFromTheControl()
        {
            bool allowed = false; int runs = 0;
            var command = new DelegateCommand(() => allowed, () => runs++);
            var button = new Button();
            using (var manager = new CommandManager())
            {
                manager.CreateCommandBinding(button, "Click", "Enabled", command);
                Assert.False(button.Enabled);
                allowed = true;
                manager.InvalidateCanExecute();
                Assert.True(button.Enabled);
                button.PerformClick();
                Assert.Equal(1, runs);
            }
        }
    }
}
