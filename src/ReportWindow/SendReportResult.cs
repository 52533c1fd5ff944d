/*
 * Carries the outcome of sending a report and builds the user-facing text from localized strings.
 * SetSuccessMessage composes Message from SupportUrl, the skipped flag and CanContinue, so those
 * values must be set before it is called.
 */
using System.Text;

namespace ErrorReporter.ReportWindow
{
  public class SendReportResult
  {
    public SendReportResult()
    {
      Json = string.Empty;
    }
    public string Message { get; set; }
    public string SupportUrl { get; set; }
    public bool AllowResend { get; set; }
    public string Json { get; set; }
    public bool Success { get; set; }
    public string FailureMessage { get; set; }
    public bool CanContinue { get; set; }
    public void SetSuccessMessage(bool skipped = false)
    {
      var reportStrings = ReportHelper.GetStrings();
      var messageBuilder = new StringBuilder();
      // A support link takes precedence, so when SupportUrl is set, the skipped flag is ignored.
      if (!string.IsNullOrWhiteSpace(SupportUrl))
      {
        messageBuilder.AppendFormat(reportStrings[ReportHelper.Localization.ReportSupportLink], SupportUrl);
        messageBuilder.AppendLine();
      }
      else if (skipped)
      {
        messageBuilder.AppendLine(reportStrings[ReportHelper.Localization.ReportSkip]);
      }
      else
      {
        messageBuilder.AppendLine(reportStrings[ReportHelper.Localization.ReportSent]);
      }
      // A second line is always appended, recommending either a close or a forced close.
      if (CanContinue)
      {
        messageBuilder.AppendLine(reportStrings[ReportHelper.Localization.ReportRecommendClose]);
      }
      else
      {
        messageBuilder.AppendLine(reportStrings[ReportHelper.Localization.ReportForcedClose]);
      }

      Message = messageBuilder.ToString();
    }
  }
}
