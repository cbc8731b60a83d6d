/*
 * Duplex contract: the Start calls report their results later through IFolderSizeCallback to
 * subscribed clients. Subscribe and Unsubscribe control who gets those reports.
 */
namespace Rallato.AdminCore.Interface {
  using System.ServiceModel;

  [ServiceContract(CallbackContract = typeof(IFolderSizeCallback))]
  public interface IGetServerFolderInfo {
    [OperationContract]
    void StartGetDbSize(string DbName);

    [OperationContract]
    void StartGetCommonSize();

    [OperationContract]
    string GetCommonPathUNC();

    [OperationContract]
    string GetLettersPathUNC();

    [OperationContract]
    bool Subscribe();

    [OperationContract]
    bool Unsubscribe();
  }
}
