/*
 * Reads the socket credentials record for one user type over an IConnection, and looks up the
 * token and socket URLs from stored options. GetUserInfo caches the record it finds, and
 * HasUserInfoChanged checks that cached record. Because of this, HasUserInfoChanged reports a
 * change until GetUserInfo has found a record.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using Rallato.Persist.Common;
using Rallato.PORep.Misc;
namespace Rallato.SocketService;

public partial class DataServicesConnectionDao : IDataServicesConnectionDao
{
    private readonly IConnection connection;
    private readonly EServicesUserType userType;

    /// <summary>
    /// Holds the last record returned by GetUserInfo; it stays null when the lookup found none.
    /// </summary>
    private esUserInfoRecord? userInfo;
    
    public DataServicesConnectionDao(IConnection connection, EServicesUserType userType)
    {
        this.connection = connection;
        this.userType = userType;
    }

    public esUserInfoRecord? GetUserInfo()
    {
        var records = connection.GetEntities<esUserInfoRecord>("GetesUserInfoByType", userType);
        userInfo = records?.FirstOrDefault();
        
        return userInfo;
    }

    public bool HasUserInfoChanged()
    {
        // With no cached record yet, a change is reported so that the caller reloads the
        // credentials.
        if (userInfo == null)
        {
            return true;
        }                
        connection.UpdateStalenessFlag(userInfo);
        return userInfo.DataIsStale;
    }

    public string GetApigeeUrl()
    {
        var defaultValue = "https://dataservices.api.example/ds/accesstoken";
        // The value is looked up in the DataServices section under the key prefix plus Token, with
        // the URL above passed as the default value.
        return new OptionsRecord("DataServices", $"{OptionKeyPreface}Token", defaultValue, connection).Optionvalue;
    }

    public string GetSocketUrl()
    {
        var defaultValue = "wss://datasub.connect.example/connect";
        return new OptionsRecord("DataServices", $"{OptionKeyPreface}Socket", defaultValue, connection).Optionvalue;
    }
}
