using System;
using Rallato.XMLEngine.BaseAttribute;

namespace Rallato.XMLEngine
{
  /// <summary>
  /// This is the single item node.  Typically in your class it would
  /// be marked as an int, string, enum, it may be *another* XMLDocument... kinda
  /// the buidling block... we can nest anything.
  /// </summary>
  [AttributeUsage( AttributeTargets.Property)]
  public class XMLSingleNodeAttribute : XMLNodeBaseAttribute
  {
    public XMLSingleNodeAttribute(string tag) : base(tag) { }
  }
}
