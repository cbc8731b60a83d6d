using System;
using System.Collections.Generic;
using System.Drawing;
using Xunit;

namespace Rallato.XMLEngine.Tests
{
    public enum Shade { Light = 1, Dark = 2 }

    [XMLDocument("Pen")]
    public class Pen
    {
        [XMLSingleNode("Width")] public int Width { get; set; }
        [XMLSingleNode("Ink")] public Color Ink { get; set; }
    }

    [XMLDocument("Theme")]
    public class Theme
    {
        [XMLSingleNode("Name")] public string Name { get; set; }
        [XMLSingleNode("Shade")] public Shade Shade { get; set; }
        [XMLSingleNode("Scale")] public double Scale { get; set; }
        [XMLSingleNode("Pen")] public Pen Pen { get; set; }
        [XMLList("Pens")] public List<Pen> Pens { get; set; }
        [XMLList("Ids")] public List<int> Ids { get; set; }
    }

    [XMLDocument("Twice")]
    public class Twice
    {
        [XMLSingleNode("A")] public int A { get; set; }
        [XMLSingleNode("a")] public int B { get; set; }
    }

    public interface IInk { }

    [XMLDocument("Nib")]
    public class Nib : IInk
    {
        [XMLSingleNode("Width")] public int Width { get; set; }
    }

    [XMLDocument("Blot")]
    public class Blot
    {
        public static int Made;
        public Blot() { Made++; }
    }

    [XMLDocument("Holder")]
    public class Holder
    {
        [XMLSingleNode("Ink")] public IInk Ink { get; set; }
    }

    public class XMLEngineTests
    {
        private readonly XLMGenerator gen = new XLMGenerator();

        [Fact]
        public void DocumentRoundTrips()
        {
            var theme = new Theme
            {
                Name = "Front desk", Shade = Shade.Dark, Scale = 1.5,
                Pen = new Pen { Width = 3, Ink = Color.Red },
                Pens = new List<Pen> { new Pen { Width = 1, Ink = Color.FromArgb(10, 20, 30) }, new Pen { Width = 2 } },
                Ids = new List<int> { 4, 5 }
            };
            string xml = gen.ToXML(theme);
            Assert.StartsWith("<THEME><NAME V=\"Front_x0020_desk\" /><SHADE V=\"2\" />", xml);

            var back = (Theme)gen.ToClass(typeof(Theme), xml);
            Assert.Equal("Front desk", back.Name);
            Assert.Equal(Shade.Dark, back.Shade);
            Assert.Equal(1.5, back.Scale);
            Assert.Equal(Color.Red, back.Pen.Ink);
            Assert.Equal(new[] { 1, 2 }, back.Pens.ConvertAll(p => p.Width));
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), back.Pens[0].Ink.ToArgb());
            Assert.Equal(new List<int> { 4, 5 }, back.Ids);
        }

        [Fact]
        public void ListsRoundTrip()
        {
            string xml = gen.ListToXML(typeof(Pen), new List<Pen> { new Pen { Width = 7 }, new Pen { Width = 8 } });
            var pens = (List<Pen>)gen.ToClassList(typeof(Pen), xml);
            Assert.Equal(new[] { 7, 8 }, pens.ConvertAll(p => p.Width));

            xml = gen.ListToXML(typeof(string), new List<string> { "a", "bc" });
            Assert.Equal(new List<string> { "a", "bc" }, gen.ToClassList(typeof(string), xml));
        }

        [Fact]
        public void DuplicateTagsAndUnsupportedValuesAreRefused()
        {
            Assert.Throws<NotSupportedException>(() => gen.ToXML(new Twice()));
            Assert.Throws<FormatException>(() => gen.ToClass(typeof(Pen), "<PEN><WIDTH V=\"wide\" /></PEN>"));
        }

        [Fact]
        public void InterfaceNodeCreatesOnlyATypeThatImplementsIt()
        {
            string xml = gen.ToXML(new Holder { Ink = new Nib { Width = 4 } });
            Assert.Equal(4, ((Nib)((Holder)gen.ToClass(typeof(Holder), xml)).Ink).Width);

            // A node naming a type that does not implement the property's interface is refused
            // before that type is created.
            xml = xml.Replace(typeof(Nib).FullName, typeof(Blot).FullName);
            Assert.Throws<NotSupportedException>(() => gen.ToClass(typeof(Holder), xml));
            Assert.Equal(0, Blot.Made);
        }
    }
}
