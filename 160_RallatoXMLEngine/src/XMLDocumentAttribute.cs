using System;
using Rallato.XMLEngine.BaseAttribute;

namespace Rallato.XMLEngine
{
  /// <summary>
  /// Make your class a document, it becomes the overall container.  
  /// If you try to do ListToXml or XMLToList with your entity then
  /// it'll take this attribute as a requisite, it'll also
  /// be the way that we deserialize properties 
  /// </summary>
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
  public class XMLDocumentAttribute : XMLNodeBaseAttribute
  {
    public XMLDocumentAttribute(string tag) : base(tag) {}
  }
}
