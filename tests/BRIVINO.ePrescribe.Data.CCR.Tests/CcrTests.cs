using System.IO;
using System.Xml.Serialization;
using BRIVINO.ePrescribe.Data.CCR;
using Xunit;

namespace BRIVINO.ePrescribe.Data.CCR.Tests
{
    public class CcrTests
    {
        [Fact]
        public void AlertAgentAndReaction_RoundTripThroughXml()
        {
            var alert = new AlertType
            {
                CCRDataObjectID = "A1",
                Agent = new[] { new Agent { Products = new[] { new StructuredProductType {
                    Product = new[] { new StructuredProductTypeProduct { ProductName = new CodedDescriptionType { Text = "Penicillin" } } } } } } },
                Reaction = new[] { new Reaction { Description = new CodedDescriptionType { Text = "Hives" } } },
            };
            var serializer = new XmlSerializer(typeof(AlertType));
            var writer = new StringWriter();
            serializer.Serialize(writer, alert);
            Assert.Contains("urn:astm-org:CCR", writer.ToString());

            var back = (AlertType)serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.Equal("Penicillin", back.Agent[0].Products[0].Product[0].ProductName.Text);
            Assert.Equal("Hives", back.Reaction[0].Description.Text);
        }
    }
}
