// Stand-in for Edidev's FrameworkEDI (outside, not served): only the members that 214's Read835 calls.
// The delimiters are taken from the ISA segment; the table (Area) and loop of each segment follow the
// X12 835 layout (the SEF schema file that the real reader loads is not read here).
using System;
using System.Collections.Generic;

namespace Edidev.FrameworkEDI
{
    public enum DocumentCursorTypeConstants
    {
        Cursor_ForwardOnly
    }

    public enum SchemaTypeIDConstants
    {
        Schema_Standard_Exchange_Format
    }

    public class ediSchemas
    {
        public bool EnableStandardReference { get; set; }

        public static void Set(ref ediSchemas target, ediSchemas value) { target = value; }
    }

    public class ediSchema : IDisposable
    {
        public static void Set(ref ediSchema target, ediSchema value) { target = value; }

        public void Dispose() { }
    }

    public class ediDocument : IDisposable
    {
        readonly ediSchemas schemas = new ediSchemas();

        public DocumentCursorTypeConstants CursorType { get; set; }

        public ediDataSegment FirstDataSegment { get; private set; }

        public static void Set(ref ediDocument target, ediDocument value) { target = value; }

        public ediSchemas GetSchemas() { return schemas; }

        public ediSchema LoadSchema(string fileName, SchemaTypeIDConstants type) { return new ediSchema(); }

        /// <summary>Splits the interchange into segments; text before the first ISA is skipped.</summary>
        public void LoadEdiString(string edi)
        {
            FirstDataSegment = null;
            int start = edi.IndexOf("ISA", StringComparison.Ordinal);
            if (start < 0 || edi.Length < start + 106)
                return;
            char elementSeparator = edi[start + 3];
            char componentSeparator = edi[start + 104];
            char segmentTerminator = edi[start + 105];

            int area = 0;
            string loop = "";
            ediDataSegment last = null;
            foreach (string raw in edi.Substring(start).Split(segmentTerminator))
            {
                string text = raw.Trim('\r', '\n', ' ');
                if (text.Length == 0)
                    continue;
                string[] elements = text.Split(elementSeparator);
                string id = elements[0];
                switch (id)
                {
                    case "ISA": case "GS": case "GE": case "IEA": area = 0; loop = ""; break;
                    case "ST": area = 1; loop = ""; break;
                    case "N1": if (area == 1) loop = "N1"; break;
                    case "LX": area = 2; loop = "LX"; break;
                    case "CLP": if (area == 2) loop = "LX;CLP"; break;
                    case "SVC": if (area == 2) loop = "LX;CLP;SVC"; break;
                    case "PLB": case "SE": area = 3; loop = ""; break;
                }
                var segment = new ediDataSegment(id, area, loop, elements, componentSeparator);
                if (last == null)
                    FirstDataSegment = segment;
                else
                    last.next = segment;
                last = segment;
            }
        }

        public void Close() { FirstDataSegment = null; }

        public void Dispose() { }
    }

    public class ediDataSegment
    {
        readonly string[] elements;
        readonly char componentSeparator;
        internal ediDataSegment next;

        internal ediDataSegment(string id, int area, string loop, string[] elements, char componentSeparator)
        {
            ID = id;
            Area = area;
            LoopSection = loop;
            this.elements = elements;
            this.componentSeparator = componentSeparator;
        }

        public string ID { get; }

        /// <summary>0 the envelope, 1 the header table, 2 the detail table, 3 the summary table.</summary>
        public int Area { get; }

        /// <summary>The loops the segment sits in, outermost first, joined by ';' ("" outside any loop).</summary>
        public string LoopSection { get; }

        public static void Set(ref ediDataSegment target, ediDataSegment value) { target = value; }

        public ediDataSegment Next() { return next; }

        /// <summary>The element at that position (1 is the first after the ID); an absent one is empty.</summary>
        public ediDataElement get_DataElement(int index)
        {
            string value = index > 0 && index < elements.Length ? elements[index] : "";
            return new ediDataElement(value, componentSeparator);
        }
    }

    public class ediDataElement
    {
        readonly char componentSeparator;

        internal ediDataElement(string value, char componentSeparator)
        {
            Value = value;
            this.componentSeparator = componentSeparator;
        }

        public string Value { get; }

        /// <summary>The components of a composite element.</summary>
        public ediDataElements DataElements
        {
            get { return new ediDataElements(Value.Split(componentSeparator), componentSeparator); }
        }
    }

    public class ediDataElements
    {
        readonly IList<string> components;
        readonly char componentSeparator;

        internal ediDataElements(IList<string> components, char componentSeparator)
        {
            this.components = components;
            this.componentSeparator = componentSeparator;
        }

        /// <summary>The component at that position, from 1; an absent one is empty.</summary>
        public ediDataElement get_DataElement(int index)
        {
            return new ediDataElement(index > 0 && index <= components.Count ? components[index - 1] : "", componentSeparator);
        }
    }
}
