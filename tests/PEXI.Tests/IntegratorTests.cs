using System;
using System.IO;
using System.Linq;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep;
using Rallato.PORep.PatientEd;
using Rallato.Pexi;
using Xunit;

namespace PEXI.Tests
{
    /// <summary>
    /// The import against the practice database stand-in; each test makes its own category,
    /// procedure code and topic titles.
    /// </summary>
    public class IntegratorTests
    {
        static string WriteXml(string topics)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<THETOPIC><VERSION V=\"10\" /><ALLTOPICS>" + topics + "</ALLTOPICS></THETOPIC>");
            return file;
        }

        static string Topic(string action, string title, string category, string media, string code) =>
            "<TOPIC><TOPICTITLE V=\"" + title + "\" /><ACTION V=\"" + action + "\" /><CATEGORY V=\"" + category +
            "\" /><MEDIAFILE V=\"" + media + "\" /><GURUFLAG V=\"1\" /><LINKEDCODES><BLT V=\"" + code + "\"/></LINKEDCODES></TOPIC>";

        static PETopicRecord Find(string title) =>
            EntityCollection<PETopicRecord>.LoadAll().FirstOrDefault(t => t.Title == title);

        [Fact]
        public void ImportAddsUpdatesAndDeletesTopicsWithTheirLinks()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            // The topic keeps its category id as a (signed) byte, so the test category stays below 128.
            int defId = new Random().Next(100, 128);
            var code = new ProcedureCodeRecord { ADACode = "D" + tag };
            Assert.True(code.Insert());
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (35, ?, ?)",
                    new SPParamTuple("@id", defId), new SPParamTuple("@d", "Cat" + tag));

            // An update of a topic that is not there yet adds it; the code matches from its second character.
            string file = WriteXml(Topic("Update", "Topic" + tag, "Cat" + tag, "a.avi", "X" + tag));
            Assert.Equal(EIntergratorValue.Success, new Integrator().IntergrateXML(file));
            PETopicRecord added = Find("Topic" + tag);
            Assert.Equal((byte)defId, added.CategoryId);
            Assert.True(PELinkRecord.DoesLinkRecordExist(added.TopicId, code.CodeId));

            // A second add of the same title fails while the update beside it succeeds.
            file = WriteXml(Topic("add", "topic" + tag, "Cat" + tag, "b.avi", "D" + tag) +
                Topic("UPDATE", "Topic" + tag, "Cat" + tag, "c.avi", "D" + tag));
            Assert.Equal(EIntergratorValue.PartialSucess, new Integrator().IntergrateXML(file));
            Assert.Equal("c.avi", Find("Topic" + tag).MultimediaFileName);

            // A failed add beside a skipped delete (of a topic that is not there) does nothing.
            file = WriteXml(Topic("add", "Topic" + tag, "Cat" + tag, "d.avi", "D" + tag) + Topic("delete", "None" + tag, "Cat" + tag, "", "D" + tag));
            Assert.Equal(EIntergratorValue.UndefinedError, new Integrator().IntergrateXML(file));

            file = WriteXml(Topic("delete", "Topic" + tag, "Cat" + tag, "", "D" + tag));
            Assert.Equal(EIntergratorValue.Success, new Integrator().IntergrateXML(file));
            Assert.Null(Find("Topic" + tag));
            Assert.False(PELinkRecord.DoesLinkRecordExist(added.TopicId, code.CodeId));
        }

        [Fact]
        public void MissingShortOrBrokenFilesGiveTheirExitCodes()
        {
            Assert.Equal(EIntergratorValue.XMLFileMissing, new Integrator().IntergrateXML(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml")));
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<THETOPIC></THETOPIC>");
            Assert.Equal(EIntergratorValue.UndefinedError, new Integrator().IntergrateXML(file));
            File.WriteAllText(file, "<THETOPIC><ALLTOPICS><TOPIC><GURUFLAG V=\"NoSuchType\" /></TOPIC></ALLTOPICS></THETOPIC>");
            Assert.Equal(EIntergratorValue.XMLParsingError, new Integrator().IntergrateXML(file));
        }
    }
}
