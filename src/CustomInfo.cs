using System.Collections.Generic;

namespace ErrorReporter
{
    public class CustomInfo
    {
        public InfoCollection Info { get; } = new InfoCollection();

        /// <summary>
        /// Groups of custom info, each printed under its name.
        /// </summary>
        public Dictionary<string, InfoCollection> NamedInfos { get; } = new Dictionary<string, InfoCollection>();
    }
}
