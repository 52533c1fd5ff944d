/*
 * Describes one exception and, through InnerExceptionsInfo, any nested ones. The text report sorts
 * AdditionalPropertyData by key, shows "No stack trace." for a null trace and numbers inner
 * exceptions per level.
 */
using System.Collections.Generic;

namespace ErrorReporter
{
    public class ExceptionInfo
    {
        public string ExceptionSource { get; set; }

        public string ExceptionClass { get; set; }

        public string ExceptionMessage { get; set; }

        public InfoCollection AdditionalPropertyData { get; } = new InfoCollection();

        public string StackTraceString { get; set; }

        /// <summary>
        /// Null when the exception has no inner exceptions.
        /// </summary>
        public List<ExceptionInfo> InnerExceptionsInfo { get; set; }
    }
}
