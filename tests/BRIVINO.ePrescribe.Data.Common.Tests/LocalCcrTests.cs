using System;
using System.IO;
using System.Xml.Serialization;
using BRIVINO.ePrescribe.Data.CCR;
using BRIVINO.ePrescribe.Data.Common;
using Xunit;

namespace BRIVINO.ePrescribe.Data.Common.Tests
{
    public class LocalCcrTests
    {
        const string Ccr = @"<ContinuityOfCareRecord xmlns='urn:astm-org:CCR'><Body>
<Medications><Medication><CCRDataObjectID>{0}</CCRDataObjectID>
 <DateTime><Type><Text>Prescription Date</Text></Type><ExactDateTime>2024-05-01T00:00:00Z</ExactDateTime></DateTime>
 <Status><Text>Completed</Text></Status>
 <Source><Actor><ActorID>U1</ActorID><ActorRole><Text>Prescribed User</Text></ActorRole></Actor></Source>
 <Product><ProductName><Text>Amoxicillin</Text><Code><Value>12345</Value><CodingSystem>NDC</CodingSystem></Code><Code><Value>S</Value><CodingSystem>Transmission Method</CodingSystem></Code></ProductName>
  <Strength><Value>500</Value><Units><Unit>mg</Unit></Units></Strength><Form><Text>capsule</Text></Form></Product>
 <Quantity><Value>30.0000</Value><Units><Unit>caps</Unit></Units></Quantity>
 <Directions><Direction><Description><Text>1 tid</Text></Description><Route><Text>oral</Text></Route><Duration><Value>10</Value></Duration></Direction></Directions>
 <FulfillmentInstructions><Instruction><Text>DAW</Text></Instruction></FulfillmentInstructions>
 <Refills><Refill><Number>2</Number></Refill></Refills></Medication></Medications>
<Problems><Problem><CCRDataObjectID>{1}</CCRDataObjectID><Status><Text>Entered In Error</Text></Status></Problem></Problems></Body>
<Actors><Actor><ActorObjectID>Person.U1</ActorObjectID><IDs><Type><Text>User ID</Text></Type><ID>{2}</ID></IDs></Actor>
<Actor><ActorObjectID>Pharmacy.{0}</ActorObjectID><InformationSystem><Name>Corner Pharmacy</Name><Type>Pharmacy</Type></InformationSystem></Actor></Actors>
</ContinuityOfCareRecord>";

        [Fact]
        public void DownloadedCcr_GivesMedicationsAndDropsErroneousProblems()
        {
            Guid med = Guid.NewGuid(), user = Guid.NewGuid();
            var xml = string.Format(Ccr, med, Guid.NewGuid(), user);
            var record = (ContinuityOfCareRecord)new XmlSerializer(typeof(ContinuityOfCareRecord)).Deserialize(new StringReader(xml));

            var local = new LocalCCR(record);

            var m = Assert.Single(local.Medications);
            Assert.Equal(med, m.ePrescribeId);
            Assert.Equal(user, m.PrescribedUserGuid);
            Assert.Equal("Amoxicillin 500 mg", m.MedicationName);
            Assert.Equal("30", m.Quantity);
            Assert.Equal(TransmissionStatus.Sent, m.TransmissionStatus);
            Assert.Equal(MedicationStatus.Complete, m.Status);
            Assert.Equal(10, m.DaysOfSupply);
            Assert.True(m.DAW);
            Assert.Equal("Corner Pharmacy", m.PharmacyName);
            Assert.Empty(local.Problems);
        }

        [Fact]
        public void DownloadedCcr_KeepsAQuantityWithInnerZeroDecimals()
        {
            var xml = string.Format(Ccr, Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid()).Replace("30.0000", "1.005");
            var record = (ContinuityOfCareRecord)new XmlSerializer(typeof(ContinuityOfCareRecord)).Deserialize(new StringReader(xml));

            Assert.Equal("1.005", Assert.Single(new LocalCCR(record).Medications).Quantity);
        }

        [Fact]
        public void PatientToXml_WritesDemographicsAndMapsGender()
        {
            var local = new LocalCCR();
            local.Patient.FirstName = "Ann";
            local.Patient.Gender = "F";
            var xml = local.ToXml();
            Assert.Contains("<Given>Ann</Given>", xml);
            Assert.Contains("<Text>Female</Text>", xml);
        }

        [Fact]
        public void CommandLine_ParsesFlagsAndRejectsMissingDatabase()
        {
            var ok = new CommandLineParameters(new[] { "-dx", "-PR", "-D", "db", "-U1", "7", "-P1", "42" });
            Assert.Equal(ProductType.Pelnero, ok.Product);
            Assert.Equal("42", ok.PatientId1);
            Assert.True(ok.IsValid);
            Assert.False(new CommandLineParameters(new[] { "-DX", "-PR", "-U1", "7", "-P1", "42" }).IsValid);
        }
    }
}
