/*
 * Keeps one socket login alive for a user type. Start logs in with the stored credentials and
 * starts a five-minute timer. On each tick it logs in again when the credentials record is stale
 * or absent, or when the socket is down and the back-off period has passed. Connection status
 * events adjust an attempt counter that lengthens that period, and received messages are passed on
 * through MessageReceived.
 */
using System;
using Rallato.Common.Helpers;
using Rallato.Common.Timer;
using Rallato.PORep.Misc;
using Brivino.Logging;
namespace Rallato.SocketService;

public class SocketManager : ISocketManager
{
    private static readonly ILog log = Logging.MakeLogger<SocketManager>();
    protected ISocketWrapper? wrapper;
    
    private esUserInfoRecord? userInfo;
    private readonly IDataServicesConnectionDao dataServicesConnectionDao;
    /// <summary>
    /// Milliseconds accumulated since the last reconnect, compared against CheckTimeInterval.
    /// </summary>
    private double CurrentTimeIntervalSinceLastConnectionCheck = 0;
    protected ITimer? Timer;

    /// <summary>
    /// Attempt thresholds: at 24, 36 and 100 attempts the back-off grows to ten minutes, thirty
    /// minutes and two days.
    /// </summary>
    private const int FirstInterval = 3 * 8;
    private const int SecondInterval = 3 * 3 * 4;
    private const int ThirdInterval = 100;
    
    /// <summary>
    /// Incremented by multiple-connection and invalid-credential events, and reset to zero on
    /// Connected.
    /// </summary>
    private int ConnectionAttempts { get; set; } = 0;

    public event EventHandler<MessageReceivedEventArgs>? MessageReceived;

    public SocketManager(IDataServicesConnectionDao dataServicesConnectionDao, ITimer timer)
    {
        this.dataServicesConnectionDao = dataServicesConnectionDao;
        SetTimer(timer);
    }

    private void SetTimer(ITimer timer)
    {
        Timer = timer;
        // Ticks every 300,000 ms; nothing in this class changes the interval afterward.
        Timer!.Interval = FiveMinutes;
        Timer!.TimerElapsed += Timer_Elapsed;
    }

    private bool IsConnected => (wrapper?.IsConnected ?? false);

    protected void Timer_Elapsed(object? sender, EventArgs e)
    {
        // The timer is stopped while working so a slow login cannot overlap the next tick. It is
        // restarted at the end, even after an exception.
        Timer!.Stop();
        try
        {
            log?.Info($"Interval [{Timer.Interval}]");
            // HasUserInfoChanged runs first, so the interval only accumulates on ticks where the
            // credentials are unchanged. A stale record triggers a reconnect even when the socket
            // is connected.
            if (dataServicesConnectionDao.HasUserInfoChanged() || (CheckConnectionIntervalIsLapsed() && !IsConnected))
            {
                // HasUserInfoChanged is called a second time just for the log text, which updates
                // the staleness flag again.
                LogConnectionMessage(dataServicesConnectionDao.HasUserInfoChanged(), IsConnected);
                CurrentTimeIntervalSinceLastConnectionCheck = 0;
                LoadSocketWrapper();
            }
        }
        catch (Exception ex)
        {
            log?.Error("Unhandled Exception occurred while refreshing credentials", ex);
        }
        Timer.Start();
    }

    private static void LogConnectionMessage(bool hasUserInfoChanged, bool isConnected)
    {
        log?.Info($"Socket Credentials changed [{hasUserInfoChanged}] or disconnected [{!isConnected}].  Refreshing...");
    }

    private bool CheckConnectionIntervalIsLapsed()
    {
        // Example: with 30 attempts the limit is ten minutes, so the second five-minute tick
        // reaches 600,000 and a disconnected socket is retried.
        CurrentTimeIntervalSinceLastConnectionCheck += Timer!.Interval;
        return CurrentTimeIntervalSinceLastConnectionCheck >= CheckTimeInterval;
    }

    private static double OneMinute => 1000 * 60;
    private static double OneHour => OneMinute * 60;
    private static double FiveMinutes => OneMinute * 5;
    private static double TenMinutes => OneMinute * 10;
    private static double ThirtyMinutes => OneMinute * 30;
    private static double TwoDays => OneHour * 48;
    
    private double CheckTimeInterval
    {
        get
        {
            // Checked from the highest threshold down: under 24 attempts gives five minutes, 24 to
            // 35 gives ten, 36 to 99 gives thirty, and 100 or more gives two days.
            if (ConnectionAttempts >= ThirdInterval)
            {
                return TwoDays;
            }
            if (ConnectionAttempts >= SecondInterval)
            {
                return ThirtyMinutes;
            }
            if (ConnectionAttempts >= FirstInterval)
            {
                return TenMinutes;
            }
            return FiveMinutes;
        }
    }

    private void LoadSocketWrapper()
    {
        // Credentials are reloaded on each login, which also refreshes the record that
        // HasUserInfoChanged checks.
        LoadSavedCredentials();
        // The wrapper is reused across logins; a missing record gives an empty user name, password
        // and token.
        var result = GetSocketWrapper()!.Login(GetUserName(), GetPassword(), GetApiToken(), GetApigeeUrl(), GetSocketUrl());
        log?.Info("Login Result: " + result);
    }

    private void LoadSavedCredentials()
    {
        userInfo = dataServicesConnectionDao.GetUserInfo();
    }

    private string GetUserName() => userInfo?.UserName ?? string.Empty;

    private string GetPassword() => userInfo?.UnMaskedPass() ?? string.Empty;

    private string GetApiToken() => userInfo?.API_Token ?? string.Empty;

    private string GetApigeeUrl() => dataServicesConnectionDao.GetApigeeUrl();
    
    private string GetSocketUrl() => dataServicesConnectionDao.GetSocketUrl();
    
    public string? Start()
    {
        try
        {
            // Errors from the first login are logged and returned as text; null means no exception
            // occurred.
            LoadSocketWrapper();
            return null;
        }
        catch (Exception ex)
        {
            var error = ex.Message + "\r\n" + ExceptionHelper.GetInnerExceptionMessage(ex);
            log?.Error(error);
            return error;
        }
        finally
        {
            log?.Info("Starting SocketManager timer");
            // Runs whether or not the login threw, so the timer keeps retrying after a failed
            // start.
            Timer!.Start();
        }
    }

    public void Stop()
    {
        if (Timer is not null)
        {
            Timer.Stop();
            Timer.TimerElapsed -= Timer_Elapsed;
        }
        if (wrapper is not null)
        {
            wrapper.Close();
            wrapper.OnMessageReceived -= Wrapper_OnMessageReceived;
            wrapper.OnConnectionMessageReceived -= WrapperOnConnectionMessageReceived;
            // Dropping the wrapper makes the next GetSocketWrapper call create and subscribe a
            // fresh one.
            wrapper = null;
        }
    }

    protected virtual ISocketWrapper GetSocketWrapper()
    {
        if (wrapper is not null)
        {
            return wrapper;
        }
        wrapper = new SocketWrapper();
        wrapper.OnMessageReceived += Wrapper_OnMessageReceived;
        wrapper.OnConnectionMessageReceived += WrapperOnConnectionMessageReceived;
        return wrapper;
    }
    
    protected void WrapperOnConnectionMessageReceived(object? sender, ConnectionMessageEventArgs args)
    {
        switch (args.ConnectionData?.ConnectionMessageTypes) {
            case ConnectionMessageTypes.Connected:
                HandleConnectedMessage();
                return;
            case ConnectionMessageTypes.MultipleConnections:
                HandleMultipleConnectionAttempts();
                return;
            case ConnectionMessageTypes.InvalidCredentials:
                HandleInvalidCredentials();
                return;
            default:
                // Any other kind, including a null payload, is only logged and leaves the attempt
                // counter unchanged.
                HandleErrors(args.ConnectionData?.Message ?? "Unknown");
                break;
        }
    }

    private void HandleConnectedMessage()
    {
        ConnectionAttempts = 0;
        log?.Info("Socket CONNECTED");
    }

    private void HandleMultipleConnectionAttempts()
    {
        ConnectionAttempts++;
        log?.Error("Error multiple connections to socket. Attempts [" + ConnectionAttempts + "].");
    }

    private void HandleInvalidCredentials()
    {
        ConnectionAttempts++;
        log?.Info($"Failed to authenticate with server for the [{ConnectionAttempts}] time: Invalid Credentials");
    }

    private void HandleErrors(string connectionDataMessage)
    {
        log?.Error("Socket Connection error: " + connectionDataMessage);
    }

    protected void Wrapper_OnMessageReceived(object? sender, MessageReceivedEventArgs e)
    {
        log?.Info("MESSAGE received");
        // The original sender is passed through rather than this manager.
        MessageReceived?.Invoke(sender, e);
    }
}
