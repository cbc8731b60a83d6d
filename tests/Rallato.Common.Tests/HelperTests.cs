using System;
using System.Collections.Generic;
using Rallato.Common.Helpers;
using Xunit;

namespace Rallato.Common.Tests
{
    public class HelperTests
    {
        class Source : ICSVSource
        {
            public IEnumerable<string> Headers { get; set; }
            public IEnumerable<IEnumerable<string>> Rows { get; set; }
        }

        public class Dto { public string Name { get; set; } public int Count { get; set; } }

        [Fact]
        public void CsvExportWritesHeaderThenRows()
        {
            var csv = CSVExportHelper.ExportToString(new Source
            {
                Headers = new[] { "Name", "Total" },
                Rows = new[] { new[] { "Smith", "12.50" }, new[] { "Jones", "3" } }
            });
            Assert.Equal(new[] { "\"Name\",\"Total\"", "\"Smith\",\"12.50\"", "\"Jones\",\"3\"" }, csv.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void CsvValueKeepsItsQuotes()
        {
            var builder = new System.Text.StringBuilder();
            builder.AppendCSV("Smith \"Jr\"", ",", false);
            Assert.Equal("\"Smith \"\"Jr\"\"\",", builder.ToString());
        }

        [Fact]
        public void UniqueFileNameKeepsADottedName()
        {
            var dir = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            var file = System.IO.Path.Combine(dir, "Plan v1.2.pdf");
            System.IO.File.WriteAllText(file, "");
            Assert.Equal(System.IO.Path.Combine(dir, "Plan v1.2 (2).pdf"), file.MakeFileNameUnique());
            System.IO.Directory.Delete(dir, true);
        }

        [Fact]
        public void JsonRoundTripsAndExtractsNodes()
        {
            var json = JsonHelper.ToJson(new Dto { Name = "Lab", Count = 2 });
            var back = JsonHelper.FromString<Dto>(json);
            Assert.Equal(("Lab", 2), (back.Name, back.Count));
            Assert.Equal("7", JsonHelper.ExtractNode("{\"a\":{\"b\":7}}", "a", "b"));
        }

        [Fact]
        public void TimeStringsParseTypedTimes()
        {
            Assert.Equal(new TimeSpan(21, 30, 0), "9.3 pm".ParseOutTimeSpan());
            Assert.Equal(new TimeSpan(13, 0, 0), "13:00PM".ParseOutTimeSpan());
            Assert.False("25:99".TryParseOutTimeSpan(out var none));
            Assert.Throws<FormatException>(() => "13:00PM".ParseOutTimeSpan(TimeStringParseStyles.NormalizeTimeString));
        }

        [Fact]
        public void PseudoDecimalTimeRoundsIntoNoon()
        {
            Assert.Equal(new TimeSpan(12, 0, 0), "11.75 am".ParseOutTimeSpan());
        }

        [Fact]
        public void DateHelpersFindMonthBounds()
        {
            var d = new DateTime(2024, 3, 15, 10, 0, 0);
            Assert.Equal(new DateTime(2024, 2, 1), d.PrevMonthStart());
            Assert.Equal(new DateTime(2024, 2, 29), d.PrevMonthEnd().Date);
        }
    }
}
