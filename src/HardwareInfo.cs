using System.Collections.Generic;

namespace ErrorReporter
{
    public class HardwareInfo
    {
        public List<HardwarePart> Info { get; } = new List<HardwarePart>();

        /// <summary>
        /// One hardware class and the names of its devices.
        /// </summary>
        public class HardwarePart
        {
            public string ClassID { get; set; }

            public List<string> Devices { get; } = new List<string>();
        }
    }
}
