using System.Collections.Generic;

namespace ErrorReporter
{
    /// <summary>
    /// Named string values, listed in the order they were added.
    /// </summary>
    public class InfoCollection : Dictionary<string, string>
    {
    }
}
