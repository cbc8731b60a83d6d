using System;
using Rallato.XMLEngine.BaseAttribute;

namespace Rallato.XMLEngine
{
  /// <summary>
  /// This is the list type.
  /// Use generic lists on this, other containers will not automatically 
  /// deserialize.
  /// The entity in the list may be either a custom class or a regular type.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public class XMLListAttribute : XMLNodeBaseAttribute
  {
    public XMLListAttribute(string tag) : base(tag) { }
  }
}
