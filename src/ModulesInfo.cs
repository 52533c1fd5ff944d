/*
 * Keeps native and managed modules in separate lists, each holding name, file and product versions
 * and path. A managed module adds an assembly version, and the text report sorts each list by
 * name.
 */
using System.Collections.Generic;

namespace ErrorReporter
{
    public class ModulesInfo
    {
        public List<Module> NativeModulesInfo { get; } = new List<Module>();

        public List<ManagedModule> ManagedModulesInfo { get; } = new List<ManagedModule>();

        public class Module
        {
            public string Name { get; set; }

            public string FileVersion { get; set; }

            public string ProductVersion { get; set; }

            public string Path { get; set; }
        }

        public class ManagedModule : Module
        {
            public string AssemblyVersion { get; set; }
        }
    }
}
