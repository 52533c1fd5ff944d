namespace ErrorReporter
{
    public class ErrorReportParameters
    {
        /// <summary>
        /// The application's name, put in place of "{app}" in localized texts.
        /// </summary>
        public string Application { get; set; }
    }
}
