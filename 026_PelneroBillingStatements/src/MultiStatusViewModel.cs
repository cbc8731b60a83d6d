/*
 * View model behind the multi-status dialog. It holds one progress entry per status, grows the
 * dialog height by one progress-bar height per entry, and closes the view only after every entry
 * has asked to close.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements
{
    public class MultiStatusViewModel : BaseViewModel
    {
        private ICommand closeCommand;
        private readonly List<IMultiStatus> multiStatus = new List<IMultiStatus>();
        private int closeCount = 0;
        private int dialogHeight;
        private readonly object lockObject = new object();

        private bool showSubmittingLabel = true;

        public MultiStatusViewModel(IInvoker invoker) : base(invoker)
        {
        }

        public void SetInvoker(IInvoker invoker)
        {
            base.SetInvoker(invoker);
        }

        /// <summary>
        /// Keys are list positions, so the first entry gets 0. ProgressBarHeight is read at the
        /// time of each call, so each entry adds whatever height is set then.
        /// </summary>
        public int Add(IMultiStatus multiStatus)
        {
            var key = this.multiStatus.Count;
            this.multiStatus.Add(multiStatus);
            DialogHeight += ProgressBarHeight;
            return key;
        }

        public int ProgressBarHeight { get; set; }

        public void Increment(int key)
        {
            multiStatus[key].Increment(1);
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public ICommand CloseCommand => closeCommand ??
                                        (closeCommand = CommandFactory.Make<IClosable>(Close));

        /// <summary>
        /// Counts close requests under the lock. With three entries, the first two calls only raise
        /// closeCount, the third closes the view, and any later call returns early. With no
        /// entries, every call closes the view.
        /// </summary>
        public void Close(IClosable view)
        {
            lock (lockObject)
            {
                if (multiStatus.Count != 0)
                {
                    if (closeCount >= multiStatus.Count || ++closeCount != multiStatus.Count) return;
                }

                view.CloseView();
            }
        }

        public bool ShowSubmittingLabel
        {
            get { return showSubmittingLabel; }
            set
            {
                if (value != showSubmittingLabel)
                {
                    showSubmittingLabel = value;
                    NotifyPropertyChanged("ShowSubmittingLabel");
                }
            }
        }

        public int DialogHeight
        {
            get { return dialogHeight; }
            set
            {
                if (value != dialogHeight)
                {
                    dialogHeight = value;
                    NotifyPropertyChanged("DialogHeight");
                }
            }
        }
    }
}
