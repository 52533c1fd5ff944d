/*
 * Builds a plain-text error report from an InformationStore by joining sections in a fixed order:
 * exception, general info, .NET installations, custom info, modules, processes and hardware. Each
 * section method returns a string with a dashed heading and trailing blank lines, or null when its
 * data is missing. StringBuilder.Append adds nothing for null, so absent sections leave no trace
 * in the output. Exceptions are written recursively, so inner exceptions follow their parent and
 * are numbered. Module and process lists are sorted by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ErrorReporter
{
    public class TextReport
    {
        /// <summary>
        /// Source of all report data. The constructor stores it as given, and it is read again on
        /// every CreateReport call.
        /// </summary>
        private readonly InformationStore informationStore;

        public TextReport(InformationStore informationStore)
        {
            this.informationStore = informationStore;
        }

        /// <summary>
        /// The order of these appends fixes the section order in the output. Custom info is
        /// appended in place because it can add several separate groups.
        /// </summary>
        public string CreateReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(GetExceptionInfo());
            sb.Append(GetGeneralInfo());
            sb.Append(GetDotNetInstallInfo());
            this.AppendCustomInfo(sb);
            sb.Append(GetModulesInfo());
            sb.Append(GetProcessesInfo());
            sb.Append(GetHardwareInfo());

            return sb.ToString();
        }

        // ===========================================================================================

        string GetCustomInfo()
        {
            // Returning null lets the caller's Append add nothing, so no empty heading is printed.
            if (informationStore.Custom == null || informationStore.Custom.Info.Count == 0)
                return null;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("---------------- Custom info -----------------");

            foreach (KeyValuePair<string, string> pair in informationStore.Custom.Info)
            {
                // {0,-30} left-aligns the key in a 30-character field: key "OS" is followed by 28
                // spaces before the value. Keys longer than 30 characters are not cut, so the
                // value then follows them directly.
                sb.AppendFormat("{0,-30}{1,-30}\r\n", pair.Key, pair.Value);
            }

            sb.AppendLine().AppendLine();
            return sb.ToString();
        }

        /// <summary>
        /// Writes one named group under its own heading. AppendCustomInfo skips empty groups, so a
        /// group reaching here from it has at least one row.
        /// </summary>
        string GetGroupedCustomInfo(string infoGroupName, InfoCollection infos)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("-------- " + infoGroupName + " --------");

            foreach (KeyValuePair<string, string> pair in infos)
            {
                sb.AppendFormat("{0,-30}{1,-30}\r\n", pair.Key, pair.Value);
            }

            sb.AppendLine().AppendLine();
            return sb.ToString();
        }

        string GetDotNetInstallInfo()
        {
            // Both a missing object and an empty version list suppress the section.
            if (informationStore.DotNetInstallations == null || informationStore.DotNetInstallations.InstalledVersions.Count == 0)
                return null;

            var sb = new StringBuilder();
            sb.AppendLine("---------------- .Net installations -----------------");

            foreach (var ver in informationStore.DotNetInstallations.InstalledVersions)
            {
                sb.AppendFormat("- {0}\r\n", ver);
            }

            sb.AppendLine().AppendLine();
            return sb.ToString();
        }

        /// <summary>
        /// The ungrouped Custom.Info block comes first. Each non-empty named group then follows in
        /// the enumeration order of NamedInfos.
        /// </summary>
        void AppendCustomInfo(StringBuilder sb)
        {
            sb.Append(GetCustomInfo());

            if (informationStore.Custom != null)
            {
                if (informationStore.Custom.NamedInfos.Count > 0)
                {
                    foreach (KeyValuePair<string, InfoCollection> pair in informationStore.Custom.NamedInfos)
                    {
                        if (pair.Value.Count > 0)
                        {
                            sb.Append(GetGroupedCustomInfo(pair.Key, pair.Value));
                        }
                    }
                }
            }
        }

        string GetGeneralInfo()
        {
            if (informationStore.General == null || informationStore.General.Info.Count == 0)
                return null;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("---------------- General info ----------------");

            foreach (KeyValuePair<string, string> pair in informationStore.General.Info)
            {
                sb.AppendFormat("{0,-30}{1,-30}\r\n", pair.Key, pair.Value);
            }

            sb.AppendLine().AppendLine();
            return sb.ToString();
        }

        string GetHardwareInfo()
        {
            if (informationStore.Hardware == null || informationStore.Hardware.Info.Count == 0)
                return null;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("--------------- Hardware info ----------------");

            // Each hardware class becomes a subheading, with its devices listed beneath and a
            // blank line after the group.
            foreach (var hardwarePart in informationStore.Hardware.Info)
            {
                sb.AppendFormat("{0}:\r\n", hardwarePart.ClassID);

                foreach (string deviceName in hardwarePart.Devices)
                {
                    sb.AppendFormat(" - {0}\r\n", deviceName);
                }
                sb.AppendLine();
            }

            sb.AppendLine().AppendLine();
            return sb.ToString();
        }

        string GetProcessesInfo()
        {
            if (informationStore.Processes == null || informationStore.Processes.Info.Count == 0)
                return null;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("--------------- Processes info ---------------");

            // OrderBy is a stable sort, so processes that share a name keep their original
            // relative order.
            foreach (ProcessesInfo.Process process in informationStore.Processes.Info.OrderBy(p => p.Name))
            {
                sb.AppendLine(process.Name + " (id: " + process.Id + ")");
                sb.AppendLine();
            }

            sb.AppendLine().AppendLine();
            return sb.ToString();
        }

        string GetModulesInfo()
        {
            // Unlike most sections, only a null Modules object suppresses this one. Empty module
            // lists still print both subheadings with nothing under them.
            if (informationStore.Modules == null)
                return null;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("---------------- Modules info ----------------");

            sb.AppendLine();
            sb.AppendLine("====== Managed modules ======");
            sb.AppendLine();

            // AppendLine adds one more line break after the list, whose entries already end with a
            // blank line.
            sb.AppendLine(GetManagedModulesInfo());

            sb.AppendLine();
            sb.AppendLine("====== Native modules ======");
            sb.AppendLine();

            sb.AppendLine(GetNativeModulesInfo());

            sb.AppendLine().AppendLine();
            return sb.ToString();
        }

        string GetNativeModulesInfo()
        {
            StringBuilder sb = new StringBuilder();

            foreach (ModulesInfo.Module module in informationStore.Modules.NativeModulesInfo.OrderBy(p => p.Name))
            {
                sb.AppendLine(module.Name);

                sb.AppendFormat(" - Version:   File ({0}), Product ({1})\r\n", module.FileVersion, module.ProductVersion);
                sb.AppendFormat(" - Path:      {0}\r\n", module.Path);

                sb.AppendLine();
            }

            return sb.ToString();
        }

        string GetManagedModulesInfo()
        {
            StringBuilder sb = new StringBuilder();

            foreach (ModulesInfo.ManagedModule module in informationStore.Modules.ManagedModulesInfo.OrderBy(p => p.Name))
            {
                sb.AppendLine(module.Name);

                sb.AppendFormat(" - Version:   Assembly ({0}), File ({1}), Product ({2})\r\n", module.AssemblyVersion, module.FileVersion, module.ProductVersion);
                sb.AppendFormat(" - Path:      {0}\r\n", module.Path);

                sb.AppendLine();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Recursive: each inner exception is written by this same method, so nested inner
        /// exceptions appear depth-first. Each level is numbered within its parent's list.
        /// </summary>
        string GetExceptionInfo(ExceptionInfo exceptionInfo)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("Exception source:     {0}\r\n", exceptionInfo.ExceptionSource);
            sb.AppendFormat("Exception class:      {0}\r\n", exceptionInfo.ExceptionClass);
            sb.AppendFormat("Exception message:    {0}\r\n", exceptionInfo.ExceptionMessage);

            sb.Append(GetAdditionalExceptionInfo(exceptionInfo));
            sb.AppendLine();
            sb.Append(GetStackTraceString(exceptionInfo));

            if (exceptionInfo.InnerExceptionsInfo != null)
            {
                for (int i = 0; i < exceptionInfo.InnerExceptionsInfo.Count; i++)
                {
                    sb.Append("--- Inner exception ");
                    // Numbering is 1-based: with three inner exceptions, i = 0 gives "1/3" and i =
                    // 2 gives "3/3".
                    var innerExceptionIndexStr = (i + 1).ToString() + "/" + exceptionInfo.InnerExceptionsInfo.Count.ToString();
                    sb.Append(innerExceptionIndexStr).AppendLine(" ---");
                    sb.Append(GetExceptionInfo(exceptionInfo.InnerExceptionsInfo[i]));
                }
            }

            return sb.ToString();
        }

        string GetExceptionInfo()
        {
            if (informationStore.Exception == null)
                return null;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("--------------- Exception info ---------------");
            sb.Append(GetExceptionInfo(informationStore.Exception));

            sb.AppendLine().AppendLine();
            return sb.ToString();
        }

        private string GetAdditionalExceptionInfo(ExceptionInfo exception)
        {
            // Returning null when there are no extra properties lets the caller's Append skip the
            // whole block.
            if (exception.AdditionalPropertyData.Count == 0)
                return null;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine();
            sb.AppendLine("--- Additional exception info ---");

            // Sorted by key so the extra properties appear in a predictable alphabetical order.
            foreach (var keyValue in exception.AdditionalPropertyData.OrderBy(p => p.Key))
            {
                sb.AppendFormat("{0,-30}{1,-30}", keyValue.Key, keyValue.Value).AppendLine();
            }

            sb.AppendLine();
            return sb.ToString();
        }

        private string GetStackTraceString(ExceptionInfo exceptionInfo)
        {
            // A null stack trace is replaced by a fixed message, so the "Stack trace:" heading is
            // never left without a body.
            return "Stack trace:\r\n" +
                   (exceptionInfo.StackTraceString ?? "No stack trace.") + "\r\n\r\n";
        }
    }
}
