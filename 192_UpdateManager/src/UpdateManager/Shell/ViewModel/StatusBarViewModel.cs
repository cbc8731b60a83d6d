/*
 * Drives the status bar from internal command messages: each CommandMessage whose command begins
 * with "StatusBar" sets the text, bar visibility, marquee mode and percentage. The handler is
 * subscribed in the constructor outside design mode, and every property setter raises
 * PropertyChanged unconditionally. Progress commands carry their event arguments in ExtaObject,
 * and a missing or wrong-typed argument hides the bar.
 */
using System;
using System.ComponentModel;
using Rallato.Updater;
using Rallato.Updater.Core.Proxy;
using Rallato.Updater.MiscClasses;
using UpdateManager.Core.Communication;
using UpdateManager.Core.Communication.Channels;
using UpdateManager.Core.Communication.Messages;
using UpdateManager.Shell.ViewModel.BaseClasses;

namespace UpdateManager.Shell.ViewModel
{
    internal class StatusBarViewModel : BaseViewModel, INotifyPropertyChanged
    {
        private bool _isIndeterminate;
        /// <summary>
        /// Set to 0 whenever a progress or loading update asks for marquee style.
        /// </summary>
        private int _progressValue;
        private bool _showProgressBar;
        private string _textArea;

        public StatusBarViewModel()
        {
            if (!IsDesignMode)
            {
                MessageManager.Inst.InternalMessageReceived += Inst_MessageReceived;
            }
        }

        public bool IsIndeterminate
        {
            get
            {
                return _isIndeterminate;
            }
            set
            {
                _isIndeterminate = value;

                RaisePropertyChanged("IsIndeterminate");
            }
        }

        public int ProgressValue
        {
            get
            {
                return _progressValue;
            }
            set
            {
                _progressValue = value;

                RaisePropertyChanged("ProgressValue");
            }
        }

        public bool ShowProgressBar
        {
            get
            {
                return _showProgressBar;
            }
            set
            {
                _showProgressBar = value;

                RaisePropertyChanged("ShowProgressBar");
            }
        }

        public string TextArea
        {
            get
            {
                return _textArea;
            }
            set
            {
                _textArea = value;

                RaisePropertyChanged("TextArea");
            }
        }

        private void Inst_MessageReceived(object sender, ChannelEventArgs e)
        {
            // The prefix test ignores case, but the switch below matches exact strings. A command
            // such as "statusbarshowtext" therefore passes the filter and changes nothing.
            if (e.Message.MessageBodyType != null && e.Message.MessageBodyType == typeof(CommandMessage) &&
                ((CommandMessage)(object)e.Message.Body).Command.StartsWith("StatusBar", StringComparison.OrdinalIgnoreCase))
            {
                var message = (CommandMessage)(object)e.Message.Body;

                switch (message.Command)
                {
                    case "StatusBarShowText":
                        // The text comes from the body's Content, not from the command. The
                        // ShowText message that ToolbarViewModel sends after each selection lands
                        // here.
                        TextArea = e.Message.Body.Content;
                        ShowProgressBar = false;
                        break;
                    case "StatusBarShowLoading":
                        ProcessStatusBarShowLoading(message);
                        break;
                    case "StatusBarShowProgress":
                        ProcessStatusBarShowProgress(message);
                        break;
                    case "StatusBarShowTextWithLoading":
                        TextArea = e.Message.Body.Content;
                        ShowProgressBar = true;
                        // The bar is shown as a marquee, and ProgressValue keeps whatever it last
                        // held.
                        IsIndeterminate = true;
                        break;
                }
            }
        }

        private void ProcessStatusBarShowProgress(CommandMessage message)
        {
            var args = message.ExtaObject as UpdateProgressFormEventArgs;

            if (message != null && args != null)
            {
                ShowProgressBar = true;

                // Without status text, the args decide the mode: marquee forces ProgressValue to
                // 0, and otherwise PercentDone is copied as is.
                if (string.IsNullOrWhiteSpace(args.StatusText))
                {
                    IsIndeterminate = args.ProgressUseMarqueeStyle;
                    ProgressValue = args.ProgressUseMarqueeStyle ? 0 : args.PercentDone;
                }
                else
                {
                    // With status text, the text replaces TextArea and the bar switches to
                    // marquee, leaving ProgressValue unchanged.
                    TextArea = args.StatusText;
                    IsIndeterminate = true;
                }
            }
            else
            {
                ShowProgressBar = false;
            }
        }

        private void ProcessStatusBarShowLoading(CommandMessage message)
        {
            // Follows the same rule as the progress case but takes
            // UpdateProgressPercentDoneEventArgs and carries no text, so TextArea is never touched
            // here.
            var args = message.ExtaObject as UpdateProgressPercentDoneEventArgs;
            if (message != null && args != null)
            {
                ShowProgressBar = true;
                IsIndeterminate = args.ProgressUseMarqueeStyle;
                ProgressValue = args.ProgressUseMarqueeStyle ? 0 : args.PercentDone;
            }
            else
            {
                ShowProgressBar = false;
            }
        }
    }
}
