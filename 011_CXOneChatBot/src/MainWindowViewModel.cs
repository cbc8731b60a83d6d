/*
 * Drives the chat window. When the loaded command runs, it builds a context for the current user
 * and fills the embedded HTML template with escaped values. The result is written to a file under
 * roaming AppData, and that file's address is published through Uri. After a four-second wait it
 * empties the browser's context menu, deletes the file, clears IsLoading, and publishes a
 * chat-opened tracking event. Uri and IsLoading raise change notifications. ChatContextService
 * must be set before the command runs, and the command parameter is expected to be the WebView2
 * control.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Pelnero.Tracing.EventTracking;
using Pelnero.Tracing.EventTracking.Pelnero;
using Pelnero.Tracing.EventTracking.Pendo;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using Rallato.Common.MVPCore.Commands;
using Brivino.Logging;
using CXOneChatBot.DTOs;
using CXOneChatBot.Interfaces;
using GalaSoft.MvvmLight;
using Microsoft.Web.WebView2.Wpf;
using Rallato.Common;
using Rallato.Common.Security;
using Rallato.PORep;
using Rallato.PORep.Practice;
using Rallato.Shared.Legacy;

namespace CXOneChatBot
{
    public class MainWindowViewModel : ViewModelBase, IMainWindowViewModel
    {
        private readonly ILog _log = Logging.MakeLogger(typeof(MainWindowViewModel));

        public  string  ClientModuleId { get; set; }

        /// <summary>
        /// Starts as true and becomes false only after the load sequence finishes.
        /// </summary>
        private bool _isLoading = true;

        private Uri _uri;

        public MainWindowViewModel()
        {
            LoadedCommand = new DelegateCommand(LoadedCommandExecute);
        }

        public  String      LaunchContext {       get; set; }

        public Uri Uri
        {
            get
            {
                return _uri;
            }

            set
            {
                _uri = value;
                RaisePropertyChanged(nameof(Uri));
            }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                RaisePropertyChanged(nameof(IsLoading));
            }
        }


        public ICommand LoadedCommand { get; }

        public IChatContextService ChatContextService { get; set; }

        /// <summary>
        /// Builds a chat-opened event carrying LaunchContext as the launch option. It sets
        /// ClientModuleId on the event's context by casting, then publishes the event.
        /// </summary>
        private async Task PublishPelneroChatOpenEvent()
        {
            var trackingEventService = new TrackingEventServiceFactory().CreatePendoTrackingEventService(EPelneroModule.LEGACY);
            var trackingEvent = trackingEventService
                .GetEventBuilder()
                .SetEventName(PendoTrackingEventEnum.OpenPelneroChat.GetDescription())
                .AddProperty(PendoTrackingEventPropertyEnum.Chat_launch_option.GetDescription(), LaunchContext)
                .Build();

            ((PelneroTrackingEventContext)trackingEvent.TrackingContext).ClientModuleId = ClientModuleId;
            await trackingEventService.PublishAsync(trackingEvent);
        }

        /// <summary>
        /// async void lets the command handler await its steps. The file stays on disk for four
        /// seconds after Uri is set and is then deleted. The tracking event is sent only after
        /// IsLoading is cleared.
        /// </summary>
        private async void LoadedCommandExecute(object obj)
        {
            _log.Info("Pelnero CxOne Chat Loading...");

            var chatContext = ChatContextService.GetChatContext();
         
            // The page is written under the user's roaming AppData in a Pelnero folder;
            // that folder is created first if it does not exist.
            Uri uri = new Uri(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Pelnero\Chatbot.html"));
            Directory.CreateDirectory(Path.GetDirectoryName(uri.LocalPath));
            


            File.WriteAllText(uri.LocalPath, ApplyChatContextToChatTemplates(GetChatBotHtml(), chatContext));

            
            Uri = uri;

            await Task.Delay(TimeSpan.FromSeconds(4));

            // The context menu is changed only after the four-second wait.
            RemoveContextMenu(obj as WebView2);
            File.Delete(uri.LocalPath);
            
            IsLoading = false;
            
            await PublishPelneroChatOpenEvent();
            
            _log.Info("Pelnero CxOne Chat Load Complete");
        }

        /// <summary>
        /// Attaches a handler that removes every item from each context menu request, so the menu
        /// is left empty. Items are copied to a list first because removing from the collection
        /// while enumerating it would break the loop.
        /// </summary>
        private static void RemoveContextMenu(WebView2 browser)
        {
            browser.CoreWebView2.ContextMenuRequested += (sender, args) =>
            {
                var menuItemsCollection = args.MenuItems;
                var contextMenuTarget = args.ContextMenuTarget;
                _ = contextMenuTarget.Kind;
                var menuItemsCopy = menuItemsCollection.ToList();
                foreach (var item in menuItemsCopy)
                {
                    menuItemsCollection.Remove(item);
                }
            };
        }


        /// <summary>
        /// Replaces every occurrence of each token. The flags become "y", "n" or "Unknown". The
        /// user-info token gets generated script only for a logged-in user and is blanked
        /// otherwise. The finished HTML is logged before it is returned.
        /// </summary>
        private string ApplyChatContextToChatTemplates(string htmlTemplate, ChatContext chatContext)
        {
            
                htmlTemplate = htmlTemplate.Replace("CustomerId_PLACEHOLDER", chatContext.CustomerId);
                htmlTemplate = htmlTemplate.Replace("IsActiveCSP_PLACEHOLDER", chatContext.IsActiveCustomerSupportPlan.ToString());
                htmlTemplate = htmlTemplate.Replace("IsLoggedIn_PLACEHOLDER", chatContext.IsLoggedIn.ToString());
                
                
                
                if (chatContext.IsLoggedIn == LoggedInIndicator.y)
                {
                    htmlTemplate = htmlTemplate.Replace("UserInfo_PLACEHOLDER", GetUserInfo(chatContext));
                }
                else
                {
                    htmlTemplate = htmlTemplate.Replace("UserInfo_PLACEHOLDER", string.Empty);
                }
                
                
                _log.Info(htmlTemplate);
                return htmlTemplate;
        }

        private string GetChatBotHtml()
        {
            // Reads the template from the assembly's embedded resource with this exact manifest
            // name.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream($"CXOneChatBot.Resources.ChatBot.html"))
            {
                StreamReader reader = new StreamReader(stream);
                return reader.ReadToEnd();
            }
        }


        /// <summary>
        /// Adds one setCaseCustomField call for each non-empty field. Extra newlines leave blank
        /// lines between the calls, and the email call is last without a trailing newline. This is
        /// reached only for logged-in users, so the "undefined" markers never appear here.
        /// </summary>
        private string GetUserInfo(ChatContext chatContext)
        {
            var sb = new StringBuilder();
            if(!string.IsNullOrEmpty(chatContext.FirstName))
                sb.AppendLine("brandembassy('setCaseCustomField', 'firstname', '" + EscapeForScript(chatContext.FirstName) + "')" + Environment.NewLine);
            if(!string.IsNullOrEmpty(chatContext.LastName))
                sb.AppendLine("        brandembassy('setCaseCustomField', 'lastname', '" + EscapeForScript(chatContext.LastName) + "')" + Environment.NewLine);
            if(!string.IsNullOrEmpty(chatContext.Phone))
                sb.AppendLine("        brandembassy('setCaseCustomField', 'phone', '" + EscapeForScript(chatContext.Phone) + "')" + Environment.NewLine);
            if(!string.IsNullOrEmpty(chatContext.Title))
                sb.AppendLine("        brandembassy('setCaseCustomField', 'title1', '" + EscapeForScript(chatContext.Title) + "')" + Environment.NewLine);
            if(!string.IsNullOrEmpty(chatContext.Email))
                sb.AppendLine("        brandembassy('setCaseCustomField', 'email1', '" + EscapeForScript(chatContext.Email) + "')");

            return sb.ToString();
        }

        private static string EscapeForScript(string value)
        {
            return value
                .Replace("\\", "\\\\")
                .Replace("'", "\\'")
                .Replace("\r", "\\r")
                .Replace("\n", "\\n")
                .Replace("<", "\\u003C");
        }
    }
}
