using System;
using System.Collections;

namespace Rallato.XMLEngine
{
  /// <summary>
  /// <p>Transforms and entity into a string of XML</p>
  /// <p>The intention of this class is to provide a simple tool for creating an XML document given a very simple POCO with Xml*** attributes to indicate the XML generated.</p>
  /// <p><b>&lt;XMLDocument()&gt;</b></p>
  /// <p>
  /// This attribute indicates an entire entity, it replaces the root node of the xml document to be generated.
  /// </p>
  /// <p><b>&lt;XMLList()&gt;</b></p>
  /// <p>
  /// This attribute indicates the node contains a list of other XMLNodes or objects to be serialized.
  /// Only generic lists may be used with this attribute.
  /// </p>
  /// <p><b>&lt;XMLSingleNode()&gt;</b></p>
  /// This method should contain the value of a single type as supported in the generator (such as int, string, color, etc.)
  /// <p>
  /// or an XMLList or an XMLDocument.
  /// </p>
  /// </summary>
  public class XLMGenerator
  {
    public string ToXML(object o)
    {
      return XMLEntityFactory.CreateXLMString(o);
    }

    public object ToClass(Type t, string XML)
    {
      return XMLEntityFactory.CreateFromXMLString(t, XML);
    }

    /// <summary>
    /// Creates a string of XML representing a collection of classes
    /// </summary>
    /// <param name="t">The specific type in the list, or the Entity type to convert.</param>
    /// <returns></returns>
    public string ListToXML(Type t, System.Collections.IList list)
    {
      AutoArrayList aal = new AutoArrayList(t);
      aal.Value = list;
      return ToXML(aal);
    }

    /// <summary>
    /// Use this method to turn XML back into a list of objects.  
    /// </summary>
    /// <param name="t"></param>
    /// <param name="XML"></param>
    /// <returns></returns>
    public IList ToClassList(Type t, string XML)
    {
      AutoArrayList aal = new AutoArrayList(t);
      XMLEntityFactory.PopulateAutoArrayList(aal, XML);
      return aal.Value;
    }
  }
}
