/*
 * Checks the JSON of the web report models. ErrorReport.ToJson must yield JSON that
 * JavaScriptSerializer reads back with every field and both files intact and in order.
 * ErrorReportResponse.FromJson must read Link, or return null for malformed text.
 */
using System.Web.Script.Serialization;
using ErrorReporter.Web.Models;
using Xunit;

namespace ErrorReporter.Tests
{
    public class ErrorReportTests
    {
        [Fact]
        public void ToJson_CarriesEveryFieldAndAllFiles()
        {
            var report = new ErrorReport
            {
                Application = "Editor",
                Comment = "Crashed on save",
                ContactInfo = "alice@example.org",
                Message = "boom",
                VersionString = "1.2.3",
                ChannelName = "beta",
                Content = "report text",
                Files = new[]
                {
                    new ErrorReportFile { Name = "screenshot.png", Content = "iVBORw0K" },
                    new ErrorReportFile { Name = "log.txt", Content = "line \"1\"" }
                }
            };

            // Reading back with a stock serializer means the JSON property names must match
            // ErrorReport's; a mismatch would leave that field null and fail below.
            var back = new JavaScriptSerializer().Deserialize<ErrorReport>(report.ToJson());

            Assert.Equal(new[] { "Editor", "Crashed on save", "alice@example.org", "boom", "1.2.3", "beta", "report text" },
                new[] { back.Application, back.Comment, back.ContactInfo, back.Message, back.VersionString, back.ChannelName, back.Content });
            Assert.Equal(2, back.Files.Length);
            Assert.Equal("screenshot.png", back.Files[0].Name);
            Assert.Equal("iVBORw0K", back.Files[0].Content);
            Assert.Equal("log.txt", back.Files[1].Name);
            // The embedded quotes check that quote characters inside file content survive
            // escaping.
            Assert.Equal("line \"1\"", back.Files[1].Content);
        }

        [Fact]
        public void FromJson_ReadsTheLink_OrGivesNullForMalformedJson()
        {
            Assert.Equal("https://reports.example/7", ErrorReportResponse.FromJson("{\"Link\":\"https://reports.example/7\"}").Link);
            // The colon after "Link" is missing, so FromJson must give null instead of throwing.
            Assert.Null(ErrorReportResponse.FromJson("{\"Link\" \"https://reports.example/7\"}"));
        }
    }
}
