/*
 * Checks text drawn from ReportHelper's English table. LocalizeForm must replace each "{Key}" text
 * on a form and its nested controls and leave plain texts alone. SetSuccessMessage must build a
 * result line and a closing line. Expected values are read from the table itself.
 */
using System;
using System.Windows.Forms;
using ErrorReporter.ReportWindow;
using Xunit;
using Key = ErrorReporter.ReportWindow.ReportHelper.Localization;

namespace ErrorReporter.Tests
{
    public class LocalizationTests
    {
        private static string Text(Key key)
        {
            return ReportHelper.GetStrings()[key];
        }

        [Fact]
        public void LocalizeForm_ReplacesEveryBracedText_AndLeavesPlainTextAlone()
        {
            var label = new Label { Text = "{ReportSkip}" };
            // The label sits inside a panel, so only a walk through child controls reaches it.
            var panel = new Panel();
            panel.Controls.Add(label);
            var button = new Button { Text = "{ReportForcedClose}" };
            var checkBox = new CheckBox { Text = "{ReportRecommendClose}" };
            var tabPage = new TabPage { Text = "{ReportSupportLink}" };
            var tabs = new DoubleBufferedTabControl();
            tabs.TabPages.Add(tabPage);
            var plain = new Label { Text = "Plain" };
            var form = new Form { Text = "{ReportSent}" };
            form.Controls.AddRange(new Control[] { panel, button, checkBox, tabs, plain });

            FormLocalization.LocalizeForm(form, new ErrorReportParameters { Application = "Editor" });

            Assert.Equal(Text(Key.ReportSent), form.Text);
            Assert.Equal(Text(Key.ReportSkip), label.Text);
            Assert.Equal(Text(Key.ReportForcedClose), button.Text);
            Assert.Equal(Text(Key.ReportRecommendClose), checkBox.Text);
            Assert.Equal(Text(Key.ReportSupportLink), tabPage.Text);
            Assert.Equal("Plain", plain.Text);
        }

        /// <summary>
        /// A set URL wins, so the first line is the support-link text even when skipped. With a
        /// null or blank URL (" " counts as blank), skipped picks the skip text and otherwise the
        /// sent text. CanContinue picks recommend-close over forced-close.
        /// </summary>
        [Theory]
        [InlineData("https://support.example/42", true, false, Key.ReportSupportLink, Key.ReportForcedClose)]
        [InlineData(null, true, true, Key.ReportSkip, Key.ReportRecommendClose)]
        [InlineData(" ", false, false, Key.ReportSent, Key.ReportForcedClose)]
        public void SetSuccessMessage_GivesOneResultLineAndOneClosingLine(string url, bool skipped, bool canContinue, Key first, Key second)
        {
            var result = new SendReportResult { SupportUrl = url, CanContinue = canContinue };

            result.SetSuccessMessage(skipped);

            // Only the support-link text has {0}; string.Format leaves the others unchanged, even
            // with a null url.
            var firstLine = string.Format(Text(first), url);
            Assert.Equal(firstLine + Environment.NewLine + Text(second) + Environment.NewLine, result.Message);
        }
    }
}
