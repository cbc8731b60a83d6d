/*
 * Progress report sent to callback clients while a folder size is being measured for the given
 * folder type.
 */
namespace Rallato.AdminCore.Interface {
  using System.Runtime.Serialization;
  using System.ServiceModel;
  
  [DataContract]
  public class FolderSizeProgressEventArgs {
    [DataMember]
    public PelneroFolderType FsType {get;set;}
    
    [DataMember]
    public long CurrentSize {get;set;}
    
    [DataMember]
    public bool Finished {get;set;}
  
  }
}
