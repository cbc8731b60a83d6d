using System;

namespace Rallato.XMLEngine.BaseAttribute
{
  /// <summary>
  /// The base attribute of Single, XML, and list nodes.  Just contains the Tag
  /// label that otherwise wouldn't be customizable by .NET attributes, 
  /// actual and no XmlTagAttribute of .NET
  /// </summary>
  [AttributeUsage( AttributeTargets.Property | AttributeTargets.Class )]
  public class XMLNodeBaseAttribute : System.Attribute
  {
    internal const string VALUE_TAG = "V";
    internal const string BOXED_LIST_TAG = "BLT";
    // Data store for the proptery
    private string m_tagname;

    /// <summary>
    /// Tags are provided by deriving classes.
    /// </summary>
    /// <param name="tag"></param>
    public XMLNodeBaseAttribute(string tag)
    {
      tag = tag.ToUpper().Trim();
      #region Things I don't want to be used by the end user 
      if(tag == XMLNodeBaseAttribute.BOXED_LIST_TAG || tag == XMLNodeBaseAttribute.VALUE_TAG)
      {
        Console.WriteLine("Reserved XML tag used.");
        throw new InvalidOperationException("'" + tag + "' is a reserved tag, please use a different one.");
      }
      #endregion
      #region Alpha numeric only please, no symbols
      string CheckNumeric = tag.ToString();
      foreach(char ch in CheckNumeric)
      {
        if(char.IsLetter(ch)==false && char.IsNumber(ch)==false)
        {
          Console.WriteLine("Tag name may contian only alpha and numeric characters.");
          throw new NotSupportedException("Tag name may contian only alpha and numeric characters.");
        }
      }
      #endregion
      this.m_tagname = tag;
    }

    public string Tag { get { return m_tagname; } }
  }
}
