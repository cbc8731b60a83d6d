namespace Rallato.PORep
{
  using System;

  #region SendDefinitionActionRecord
  /// <summary>
  /// The structure definition returned by the sendfulldefinition method.
  /// </summary>
  /// <remarks>
  /// In order to use the Marshal.SizeOf() function the
  /// structure is packed to byte aligned, or to 1.
  /// </remarks>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
  public struct SendDefinitionActionRecord
  {
    /// <summary>
    /// The field order and sizes define the packed layout: four bytes, a 52-character string and an
    /// 8-byte double.
    /// </summary>
    public byte Action;
    public byte OldID;
    public byte NewID;
    public byte DefType;
    /// <summary>
    /// Marshals as a fixed 52-character buffer; longer strings are truncated.
    /// </summary>
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 52)]
    public string DefDesc;
    public double Date;
  }
  #endregion SendDefinitionActionRecord

  #region IMetaDataCollection
  public interface IMetaDataCollection
  {
    object QueryMetaData(EMetaDataType type);
  }
  #endregion IMetaDataCollection

  #region EMetaDataType
  public enum EMetaDataType : byte
  {
    Undefined,
    RallatoUtlraGrid,
    UserSelectableRTF,
  }
  #endregion EMetaDataType

  #region IExtentablePersistent
  public interface IExtentablePersistent
  {
    object Extension {  get; set;}
  }
  #endregion IExtentablePersistent

  #region IUniqueEntity
  public interface IUniqueEntity
  {
    object UniqueKey {  get; set; }
  }
  #endregion IUniqueEntity
}
