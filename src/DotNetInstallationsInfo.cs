/*
 * Holds installed .NET version names; the report prints each as a "- " line.
 */
using System.Collections.Generic;

namespace ErrorReporter
{
    public class DotNetInstallationsInfo
    {
        public List<string> InstalledVersions { get; } = new List<string>();
    }
}
