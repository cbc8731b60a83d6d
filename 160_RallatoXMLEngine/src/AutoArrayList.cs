/*
 * Wraps a generic List created at runtime for a given element type, so a bare list can be written
 * and read as a document whose single list node holds the items.
 */
using System;
using System.Collections;
using Rallato.XMLEngine.BaseAttribute;

namespace Rallato.XMLEngine
{
  [XMLDocument(DOCUMENT_TITLE)]
  internal class AutoArrayList
  {
    internal const string DOCUMENT_TITLE = "XXX123AutoLis321tXXXX";
    internal const string SIMPLE_LIST_TITLE = "XXX123SimpleList321XXXX";
    private IList _value;
    private System.Type _listType;

    public AutoArrayList(System.Type type)
    {
      System.Type[] typeArgs = { type };
      // For example, typeof(int) yields List<int>.
      System.Type aListType = typeof(System.Collections.Generic.List<>).MakeGenericType(typeArgs);
      _value = (IList)Activator.CreateInstance(aListType);
      _listType = type;
    }

    [XMLList(SIMPLE_LIST_TITLE)]
    public IList Value
    {
      get { return _value; }
      // ListType keeps the constructor's type even after this replaces the list.
      set { _value = value; }
    }

    public System.Type ListType
    {
      get { return _listType; }
    }
  }
}
