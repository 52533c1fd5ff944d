using System;

namespace ErrorReporter.ReportWindow
{
    public static class Localization
    {
        /// <summary>
        /// Returns the string of ReportHelper's table whose key is named <paramref name="key"/>.
        /// </summary>
        public static string Localize(string key)
        {
            var id = (ReportHelper.Localization)Enum.Parse(typeof(ReportHelper.Localization), key);
            return ReportHelper.GetStrings()[id];
        }
    }
}
