/*
 * Remote contract for reading the server's drive capacity, free space and clock.
 */
namespace Rallato.AdminCore.Interface {
  using System;
  using System.ServiceModel;

  [ServiceContract]
  public interface IGetServerHardDriveInfo {
    [OperationContract]
    long GetHDCapacity();

    [OperationContract]
    long GetHDFreeSpace();

    [OperationContract]
    DateTime GetServerDateTime();

  }
}
