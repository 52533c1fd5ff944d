/*
 * Lists processes by name and id; the report prints "name (id: n)" sorted by name.
 */
using System.Collections.Generic;

namespace ErrorReporter
{
    public class ProcessesInfo
    {
        public List<Process> Info { get; } = new List<Process>();

        public class Process
        {
            public string Name { get; set; }

            public int Id { get; set; }
        }
    }
}
