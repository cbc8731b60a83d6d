/*
 * One-way callback, so the server does not wait for the client.
 */
namespace Rallato.AdminCore.Interface {
  using System.ServiceModel;

  public interface IFolderSizeCallback {
    [OperationContract(IsOneWay = true)]
    void OnFolderSizeProgressEvent(FolderSizeProgressEventArgs args);
  }
}
