/*
 * Defines the remote contract for starting, stopping and querying the server, and the status
 * values the query can return.
 */
namespace Rallato.AdminCore.Interface {
  using System.Runtime.Serialization;
  using System.ServiceModel;

  /// <summary>
  /// The numbers 0 to 7 give an unknown state followed by the stopped, pending, running and paused
  /// states.
  /// </summary>
  [DataContract]
  public enum ACEServerStatus {
    [EnumMember]
    Unknown = 0x0,
    [EnumMember]
    Stopped = 0x1,
    [EnumMember]
    StartPending = 0x2,
    [EnumMember]
    StopPending = 0x3,
    [EnumMember]
    Running = 0x4,
    [EnumMember]
    ContinuePending = 0x5,
    [EnumMember]
    PausePending = 0x6,
    [EnumMember]
    Paused = 0x7
  }

  [ServiceContract]
  public interface IACEServerControl {
    [OperationContract]
    bool StartServer();

    [OperationContract]
    bool StopServer();

    [OperationContract]
    ACEServerStatus GetServerStatus();
  }
}
