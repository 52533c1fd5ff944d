namespace ErrorReporter
{
    /// <summary>
    /// The information gathered about a crash, filled in by the application. A section left null is
    /// left out of the report.
    /// </summary>
    public class InformationStore
    {
        public ExceptionInfo Exception { get; set; }

        public GeneralInfo General { get; set; }

        public DotNetInstallationsInfo DotNetInstallations { get; set; }

        public CustomInfo Custom { get; set; }

        public ModulesInfo Modules { get; set; }

        public ProcessesInfo Processes { get; set; }

        public HardwareInfo Hardware { get; set; }
    }
}
