// The tests run the report's formatters (internal classes) as the report does.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("RptDailyHuddle.Tests")]
