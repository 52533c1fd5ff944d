/*
 * Maps each Localization key to one English string and exposes the table read-only.
 * Localization.Localize turns a key's name into the enum with Enum.Parse, and forms name keys in
 * "{Key}" texts, so renaming a member breaks every text that uses the old name. ReportSupportLink
 * is a format string whose {0} takes the support URL.
 */
using System.Collections.Generic;

namespace ErrorReporter.ReportWindow
{
    /// <summary>
    /// The report window's English strings.
    /// </summary>
    public static class ReportHelper
    {
        public enum Localization
        {
            ReportSupportLink,
            ReportSkip,
            ReportSent,
            ReportRecommendClose,
            ReportForcedClose
        }

        private static readonly Dictionary<Localization, string> strings = new Dictionary<Localization, string>
        {
            // {0} is the support URL.
            { Localization.ReportSupportLink, "For help with this error, visit {0}" },
            { Localization.ReportSkip, "The error report was not sent." },
            { Localization.ReportSent, "The error report was sent. Thank you." },
            { Localization.ReportRecommendClose, "We recommend that you close the application now." },
            { Localization.ReportForcedClose, "The application will now close." }
        };

        public static IReadOnlyDictionary<Localization, string> GetStrings()
        {
            return strings;
        }
    }
}
