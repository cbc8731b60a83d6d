using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using Rallato.XMLEngine.BaseAttribute;

namespace Rallato.XMLEngine
{
  /// <summary>
  /// This class provides the glue for the reflection routines in this library.
  /// Reflection is used to read the self-describing attributes.
  /// </summary>
  internal class XMLEntityFactory
  {
    private const string VALUE_TAG = "V";
    private const string BOXED_LIST_TAG = "BLT";

    /// <summary>
    /// Answers questions about the properties of this type.
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    internal static System.Collections.Generic.List<MemberInfo> GetXMLNodeMembers(Type t)
    {
      System.Collections.Generic.List<MemberInfo> nodes = new System.Collections.Generic.List<MemberInfo>();
      ArrayList tags = new ArrayList();
      foreach (MemberInfo member in t.FindMembers(MemberTypes.Property,
                                                  BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance,
                                                  new MemberFilter(DelegateToSearchXmlNodeProperity),
                                                  null))
      {
        string tag = GetXMLTagName(member);
        if (tags.Contains(tag))
          throw new NotSupportedException(string.Format("You may not have multiple nodes with the same tag: [Duplicate tag name = {0} on member {1}.{2}", tag, t, member.Name));
        tags.Add(tag);
        nodes.Add(member);
      }
      return nodes;
    }

    private static bool DelegateToSearchXmlNodeProperity(MemberInfo objMemberInfo, object objSearch)
    {
      if (objMemberInfo.IsDefined(typeof(XMLSingleNodeAttribute), true) ||
          objMemberInfo.IsDefined(typeof(XMLListAttribute), true))
        return true;
      return false;
    }

    /// <summary>
    /// Gets the tag on the property, or default to the property name
    /// </summary>
    /// <param name="memberInfo"></param>
    /// <returns></returns>
    private static string GetXMLTagName(MemberInfo memberInfo)
    {
      string tag = memberInfo.Name;
      if (memberInfo.IsDefined(typeof(XMLNodeBaseAttribute), true)) // for single and list
        tag = ((XMLNodeBaseAttribute[])memberInfo.GetCustomAttributes(typeof(XMLNodeBaseAttribute), true))[0].Tag;
      else
        throw new NotSupportedException("Requested a tag on an attribute that didn't inherit from XMLNodeBaseAttribute.");
      return tag;
    }

    /// <summary>
    /// This should get the item out of the XML.
    /// </summary>
    /// <param name="objectType"></param>
    /// <param name="sXmlString"></param>
    /// <returns></returns>
    internal static object CreateFromXMLString(Type objectType, string sXmlString)
    {
      using (MemoryStream ms = new MemoryStream(new ASCIIEncoding().GetBytes(sXmlString)))
      using (XmlTextReader reader = new XmlTextReader(ms))
      {
        reader.DtdProcessing = DtdProcessing.Ignore;
        reader.XmlResolver = null;
        return ReadLevelNodes(1, objectType, reader);
      }
    }

    internal static void PopulateAutoArrayList(AutoArrayList populateMe, string sXmlString)
    {
      using (MemoryStream ms = new MemoryStream(new ASCIIEncoding().GetBytes(sXmlString)))
      using (XmlTextReader reader = new XmlTextReader(ms))
      {
        reader.DtdProcessing = DtdProcessing.Ignore;
        reader.XmlResolver = null;
        reader.Read();
        reader.Read();
        ReadListNodes(reader, populateMe.Value, populateMe.ListType);
      }
    }

    /// <summary>
    /// Parses XML and returns the instance of your document.
    /// </summary>
    /// <param name="t"></param>
    /// <param name="reader"></param>
    /// <returns></returns>
    private static object ReadLevelNodes(int ValidLevel, Type t, XmlReader reader)
    {
      object entity = Activator.CreateInstance(t);
      System.Collections.Generic.List<MemberInfo> members = GetXMLNodeMembers(t);
      while (reader.Read())
      {
        if (reader.Depth != ValidLevel)
          continue;
        foreach (MemberInfo member in members)
        {
          string tag = GetXMLTagName(member);
          if (string.Compare(reader.Name, tag, true) == 0)
          {
            Type propType = ((PropertyInfo)member).PropertyType;
            // Interface types need to be mapped onto their implementation
            if (propType.IsInterface)
            {
              // See if the document has dynamic type information, otherwise just fail (we don't know what instance to create)
              if (reader.HasAttributes)
              {
                string encodedValue = reader.GetAttribute(VALUE_TAG);
                encodedValue = XmlConvert.DecodeName(encodedValue);
                int delim = encodedValue.IndexOf(' ');

                // This node has dynamic type information included in it, extract it
                if (delim != -1)
                {
                  string typeName = encodedValue.Substring(0, delim);
                  string typeAssemblyName = encodedValue.Substring(delim + 1);
                  Type namedType = Assembly.Load(typeAssemblyName).GetType(typeName, true);
                  // Only a type that implements the property's interface may be created
                  if (!propType.IsAssignableFrom(namedType))
                    throw new NotSupportedException(string.Format("Type {0} in node {1} does not implement {2}.", namedType, tag, propType));
                  propType = namedType;
                }
              }
            }

            // We found the start of a list, parse its contents
            if (member.IsDefined(typeof(XMLListAttribute), true))
            {
              IList theList = (IList)Activator.CreateInstance(propType);
              Type listType = propType.GetGenericArguments()[0];
              ReadListNodes(reader, theList, listType);
              t.InvokeMember(member.Name,
                              BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty,
                              null, entity, new object[] { theList });
            }
            // We found the start of a document, parse its contents recursively
            else if (propType.IsDefined(typeof(XMLDocumentAttribute), true))
            {
              object subDocument = ReadLevelNodes(2, propType, reader.ReadSubtree());
              // now find out the property
              t.InvokeMember(member.Name,
                              BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty,
                              null, entity, new object[] { subDocument });
            }
            // We found a simple node, parse its contents
            else
            {
              if (!reader.HasAttributes)
                break;
              object objValue = ExtractValueFromCurrentNode(reader, propType);
              t.InvokeMember(member.Name,
                         BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty,
                         null, entity, new object[] { objValue });
            }
            // we found the right node and handled it.
            break;
          }
        }
      }
      return entity;
    }

    private static void ReadListNodes(XmlReader reader, IList newList, Type newType)
    {
      // If this list contains documents, parse them recursively
      if (newType.IsDefined(typeof(XMLDocumentAttribute), true))
      {
        if (reader.Depth >= 1)
        {
          XmlReader listElements = reader.ReadSubtree();
          reader.Read();
          while (listElements.Read())
          {
            // we're out of the list
            if (listElements.NodeType == XmlNodeType.EndElement)
              break;
            // If node is just whitespace then skip it, otherwise parse the node
            if (listElements.NodeType != XmlNodeType.Whitespace)
            {
              object newEntity = ReadLevelNodes(1, newType, listElements.ReadSubtree());
              newList.Add(newEntity);
            }
          }
        }
      }
      // This list contains single items, parse them
      else
      {
        while (reader.Read())
        {
          // we're out of the list
          if (reader.NodeType == XmlNodeType.EndElement)
            break;
          if (reader.HasAttributes)
          {
            object objValue = ExtractValueFromCurrentNode(reader, newType);
            newList.Add(objValue);
          }
        }
      }
    }

    private static object ExtractValueFromCurrentNode(XmlReader reader, Type propType)
    {
      object ret = null;
      string sValue = reader.GetAttribute(VALUE_TAG);
      if (sValue == null || sValue.Length < 0)
        return ret;
      sValue = XmlConvert.DecodeName(sValue);
      if (propType.IsEnum || propType == typeof(int))
      {
        ret = int.Parse(sValue);
        if (propType.IsEnum)
          ret = Enum.Parse(propType, ret.ToString(), true);
        return ret;
      }
      if (propType == typeof(System.Drawing.Color))
      {
        if (char.IsLetter(sValue[0]))
          ret = System.Drawing.Color.FromName(sValue);
        else
          ret = System.Drawing.Color.FromArgb(int.Parse(sValue));
        return ret;
      }
      if (propType == typeof(System.DateTime))
      {
        ret = DateTime.Parse(sValue);
        return ret;
      }
      if (propType == typeof(short))
      {
        ret = short.Parse(sValue);
        return ret;
      }
      if (propType == typeof(string))
      {
        ret = sValue;
        return ret;
      }
      if (propType == typeof(bool))
      {
        ret = Boolean.Parse(sValue);
        return ret;
      }
      if (propType == typeof(char))
      {
        ret = Char.Parse(sValue);
        return ret;
      }
      if (propType == typeof(byte))
      {
        ret = byte.Parse(sValue);
        return ret;
      }
      if (propType == typeof(long))
      {
        ret = long.Parse(sValue);
        return ret;
      }
      if (propType == typeof(decimal))
      {
        ret = Decimal.Parse(sValue);
        return ret;
      }
      if (propType == typeof(double))
      {
        ret = double.Parse(sValue);
        return ret;
      }

      throw new Exception("Currently only int, shorts, datetimes, colors, string, and bool may be used in the XLMGenerator");
    }

    /// <summary>
    /// Returns the Tag of the attribute, of the type, or null
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    private static string GetXMLDocumentName(Type t)
    {
      object[] attributes = t.GetCustomAttributes(typeof(XMLDocumentAttribute), false);
      for (int i = 0; i < attributes.Length; i++)
        return ((XMLDocumentAttribute)attributes[i]).Tag;
      return null;
    }

    #region XMLGenerator

    /// <summary>
    /// This is the workhorse routine of this class.  It generates XML by inspecting 
    /// the Attribute values of properties.
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    public static string CreateXLMString(object entity)
    {
      string output = string.Empty;
      Type t = entity.GetType();
      string documentTag = GetXMLTagName(t);
      string contents = string.Empty;
      if (documentTag != null)
      {
        System.Collections.Generic.List<MemberInfo> members = GetXMLNodeMembers(t);
        foreach (MemberInfo member in members)
        {
          string xmlNode = string.Empty;
          Type propType = ((PropertyInfo)member).PropertyType;
          object theValue = ((PropertyInfo)member).GetValue(entity, null);
          // Interface types need to be mapped onto their implementation
          if (propType.IsInterface && theValue != null)
            propType = theValue.GetType();

          // skip null properties
          if (theValue == null)
            continue;

          // If this is a list and it isn't null and there's at least one item then handle the list object
          if (member.IsDefined(typeof(XMLListAttribute), true))
          {
            IList aList = (IList)theValue;
            if (aList.Count > 0)
            {
              // check the declared element type so we can tell
              // if the item is a document or a simple type
              Type elementType = propType.GetGenericArguments()[0];

              // XML Document type, call recursively
              if (elementType.IsDefined(typeof(XMLDocumentAttribute), true))
              {
                foreach (object obj in aList)
                  xmlNode += XMLEntityFactory.CreateXLMString(obj);
              }
              else
              {
                // get the first item in the list so we can tell
                // if the item is a document or a simple type
                elementType = aList[0].GetType();

                // XML Document type, call recursively
                if (elementType.IsDefined(typeof(XMLDocumentAttribute), true))
                {
                  foreach (object obj in aList)
                    xmlNode += XMLEntityFactory.CreateXLMString(obj);
                }
                // Simple list type, generate a node for each item
                else
                {
                  foreach (object obj in aList)
                  {
                    xmlNode += string.Format(
                                "<{0} {1} = \"{2}\"/>",
                                BOXED_LIST_TAG,
                                VALUE_TAG,
                                GenerateValueString(elementType, obj));
                  }
                }
              }

              xmlNode = GenerateXMLNode(GetXMLTagName(member), "", xmlNode);
            }
          }
          // If this is an xml document then handle the doc object
          else if (propType.IsDefined(typeof(XMLDocumentAttribute), true))
          {
            string sPropAssembly = propType.Assembly.FullName;
            string sPropTypeName = propType.FullName;
            // Reference the remote assembly so we can recreate the remote instance
            xmlNode = GenerateXMLNode(GetXMLTagName(member), sPropTypeName + " " + sPropAssembly, CreateXLMString(theValue));
          }
          // Simple property, just write out its value
          else
          {
            theValue = GenerateValueString(propType, theValue);
            xmlNode = GenerateXMLNode(GetXMLTagName(member), (string)theValue, "");
          }

          // Append the node we just created
          contents += xmlNode;
        }
      }
      output += GenerateXMLNode(documentTag, "", contents);
      return output;
    }

    /// <summary>
    /// Generates an XML value string (e.g. an encoded node attribute value), containing the value to be parsed
    /// </summary>
    /// <param name="propType"></param>
    /// <param name="theValue"></param>
    /// <returns></returns>
    private static string GenerateValueString(Type propType, object theValue)
    {
      string sValue;
      if (propType.IsEnum)
        sValue = Convert.ChangeType(theValue, Enum.GetUnderlyingType(propType)).ToString();
      else if (propType == typeof(System.Drawing.Color))
      {
        if (((System.Drawing.Color)theValue).IsNamedColor)
          sValue = ((System.Drawing.Color)theValue).Name;
        else
          sValue = (((System.Drawing.Color)theValue)).ToArgb().ToString();
      }
      else
        sValue = theValue.ToString();

      return sValue;
    }

    /// <summary>
    /// Generates a well formed XML fragment containing the specified value
    /// </summary>
    /// <param name="Tag"></param>
    /// <param name="valueString"></param>
    /// <param name="innerXML"></param>
    /// <returns></returns>
    private static string GenerateXMLNode(string Tag, string valueString, string innerXML)
    {
      string node = string.Empty;
      if (valueString == null || valueString.Trim().Length == 0)
      {
        if (innerXML == null || innerXML.Trim().Length == 0)
          node = string.Format("<{0}/>", Tag);
        else
          node = string.Format("<{0}>{1}</{0}>", Tag, innerXML.Trim());
      }
      else
      {
        string encodedValueString = XmlConvert.EncodeNmToken(valueString.Trim());
        if (innerXML == null || innerXML.Trim().Length == 0)
          node = string.Format("<{0} {1}=\"{2}\" />", Tag, VALUE_TAG, encodedValueString);
        else
          node = string.Format("<{0} {1}=\"{2}\">{3}</{0}>", Tag, VALUE_TAG, encodedValueString, innerXML.Trim());
      }
      return node;
    }

    #endregion
  }
}
