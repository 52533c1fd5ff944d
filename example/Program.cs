/*
 * Runs the library's steps after a crash, one after another. A real FormatException and some
 * general and custom values fill an InformationStore, which is rendered as a text report. A form
 * with "{Key}" placeholder texts is localized and a screenshot is taken. Text and screenshot are
 * packed into an ErrorReport and serialized, a sample response is parsed, and a success message is
 * built. Each step only prints its result to the console.
 */
using System;
using System.Windows.Forms;
using ErrorReporter.ReportWindow;
using ErrorReporter.Web.Models;

namespace ErrorReporter.Example
{
    /// <summary>
    /// Uses the library the way an application does after a crash.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var store = new InformationStore();
            try
            {
                // int.Parse always throws FormatException for this input, so the catch block runs
                // and ex.StackTrace is set.
                int.Parse("not a number");
            }
            catch (FormatException ex)
            {
                store.Exception = new ExceptionInfo { ExceptionSource = ex.Source, ExceptionClass = ex.GetType().FullName, ExceptionMessage = ex.Message, StackTraceString = ex.StackTrace };
                store.General = new GeneralInfo { Info = { { "OS", Environment.OSVersion.ToString() }, { "CLR", Environment.Version.ToString() } } };
                store.Custom = new CustomInfo { Info = { { "Document", "notes.txt" } }, NamedInfos = { { "Settings", new InfoCollection { { "Theme", "dark" } } } } };
            }
            var text = new TextReport(store).CreateReport();
            Console.WriteLine(text);

            var tabs = new DoubleBufferedTabControl();
            tabs.TabPages.Add(new TabPage("{ReportSent}"));
            var button = new Button { Text = "{ReportForcedClose}" };
            var form = new Form { Text = "{ReportSkip}" };
            form.Controls.AddRange(new Control[] { tabs, button });
            // The tab page sits inside the tab control, so the walk must reach nested controls;
            // each placeholder is expected to become ReportHelper's matching English string.
            FormLocalization.LocalizeForm(form, new ErrorReportParameters { Application = "Example" });
            Console.WriteLine("Form: " + form.Text);
            Console.WriteLine("Tab page: " + tabs.TabPages[0].Text);
            Console.WriteLine("Button: " + button.Text);

            var userData = new ErrorReportUserData { Comment = "It crashed on open.", ContactInfo = "user@example.org" };
            userData.TakeScreenshot();
            Console.WriteLine("Screenshot: " + userData.Screenshot.Length + " bytes of PNG");

            // The report carries the text report as Content and the screenshot as a file; a file's
            // Content is a string, so the PNG bytes go in as Base64.
            var report = new ErrorReport
            {
                Application = "Example",
                Comment = userData.Comment,
                ContactInfo = userData.ContactInfo,
                Message = store.Exception.ExceptionMessage,
                VersionString = "1.0",
                ChannelName = "stable",
                Content = text,
                Files = new[] { new ErrorReportFile { Name = "screenshot.png", Content = Convert.ToBase64String(userData.Screenshot) } }
            };
            Console.WriteLine("JSON payload: " + report.ToJson().Length + " characters");

            var response = ErrorReportResponse.FromJson("{\"Link\":\"https://reports.example.org/1\"}");
            Console.WriteLine("Report link: " + response.Link);

            var result = new SendReportResult { CanContinue = true };
            // The tests pair CanContinue true with the recommend-close closing line; Message
            // already ends in a newline, hence Console.Write.
            result.SetSuccessMessage();
            Console.Write(result.Message);
        }
    }
}
