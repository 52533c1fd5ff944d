/*
 * Pins down the text TextReport.CreateReport builds from an InformationStore. It covers header
 * strings and section order, names padded to a 30-character column and CRLF line ends. It also
 * covers which sections vanish when null or empty, name sorting of modules, processes and
 * additional exception data, and per-level numbering of inner exceptions. Most tests match
 * fragments in sequence through AssertInOrder, so text between asserted fragments may change
 * without failing them.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace ErrorReporter.Tests
{
    public class TextReportTests
    {
        /// <summary>
        /// Builds an exception with fixed source and class and no inner exceptions; passing null as
        /// stackTrace gives one without a trace, which the report must show as "No stack trace."
        /// </summary>
        private static ExceptionInfo Exception(string message, string stackTrace = "at App.Main()")
        {
            return new ExceptionInfo
            {
                ExceptionSource = "App",
                ExceptionClass = "System.InvalidOperationException",
                ExceptionMessage = message,
                StackTraceString = stackTrace
            };
        }

        private static string Report(InformationStore store)
        {
            return new TextReport(store).CreateReport();
        }

        /// <summary>
        /// Each part must occur in the report after the one before it.
        /// </summary>
        private static void AssertInOrder(string report, params string[] parts)
        {
            // at is the index just past the previous match, and each search starts there, so parts
            // must appear in the given order and may not overlap. With report "x y x" and parts
            // "x", "x", the first match is at 0, at becomes 1, and the second is found at 4.
            var at = 0;
            foreach (var part in parts)
            {
                // Ordinal search compares characters exactly, so dash counts and padding must
                // match to the character.
                var found = report.IndexOf(part, at, StringComparison.Ordinal);
                Assert.True(found >= 0, "Missing or out of order: " + part + "\n" + report);
                at = found + part.Length;
            }
        }

        [Fact]
        public void CreateReport_WritesEverySectionInItsFixedOrder()
        {
            var exception = Exception("boom");
            exception.AdditionalPropertyData.Add("HResult", "-2146233079");
            var hardware = new HardwareInfo.HardwarePart { ClassID = "Display", Devices = { "Virtual GPU" } };
            var store = new InformationStore
            {
                Exception = exception,
                General = new GeneralInfo { Info = { { "OS", "Windows 10" } } },
                DotNetInstallations = new DotNetInstallationsInfo { InstalledVersions = { "4.8" } },
                Custom = new CustomInfo
                {
                    Info = { { "User", "alice" } },
                    NamedInfos = { { "Plugins", new InfoCollection { { "Exporter", "1.2" } } } }
                },
                Modules = new ModulesInfo
                {
                    ManagedModulesInfo = { new ModulesInfo.ManagedModule { Name = "App.exe", AssemblyVersion = "1.0.0.0", FileVersion = "1.0.1", ProductVersion = "1.0", Path = @"C:\App\App.exe" } },
                    NativeModulesInfo = { new ModulesInfo.Module { Name = "kernel32.dll", FileVersion = "10.0", ProductVersion = "10.0.1", Path = @"C:\Windows\kernel32.dll" } }
                },
                Processes = new ProcessesInfo { Info = { new ProcessesInfo.Process { Name = "explorer", Id = 42 } } },
                Hardware = new HardwareInfo { Info = { hardware } }
            };

            // Sections must come in this order: exception, general, .NET, custom with ungrouped
            // values before named groups, modules with managed before native, processes, hardware.
            // Header texts differ in dash count and are matched exactly. Name/value lines pad the
            // name to 30 characters, so "OS" is followed by 28 spaces.
            AssertInOrder(Report(store),
                "--------------- Exception info ---------------",
                "Exception source:     App\r\n",
                "Exception class:      System.InvalidOperationException\r\n",
                "Exception message:    boom\r\n",
                "--- Additional exception info ---",
                "HResult".PadRight(30) + "-2146233079",
                "Stack trace:\r\nat App.Main()\r\n",
                "---------------- General info ----------------",
                "OS".PadRight(30) + "Windows 10",
                "---------------- .Net installations -----------------",
                "- 4.8\r\n",
                "---------------- Custom info -----------------",
                "User".PadRight(30) + "alice",
                "-------- Plugins --------",
                "Exporter".PadRight(30) + "1.2",
                "---------------- Modules info ----------------",
                "====== Managed modules ======",
                "App.exe" + Environment.NewLine + " - Version:   Assembly (1.0.0.0), File (1.0.1), Product (1.0)\r\n - Path:      C:\\App\\App.exe\r\n",
                "====== Native modules ======",
                "kernel32.dll" + Environment.NewLine + " - Version:   File (10.0), Product (10.0.1)\r\n - Path:      C:\\Windows\\kernel32.dll\r\n",
                "--------------- Processes info ---------------",
                "explorer (id: 42)",
                "--------------- Hardware info ----------------",
                "Display:\r\n - Virtual GPU\r\n");
        }

        [Fact]
        public void NullOrEmptySections_LeaveNoTrace()
        {
            // A store with every section null yields an empty string, with no stray newline. The
            // second store gives five sections empty collections and still yields nothing; Modules
            // is left out because it prints its headers even when empty.
            Assert.Equal("", Report(new InformationStore()));
            Assert.Equal("", Report(new InformationStore
            {
                General = new GeneralInfo(),
                DotNetInstallations = new DotNetInstallationsInfo(),
                Custom = new CustomInfo(),
                Processes = new ProcessesInfo(),
                Hardware = new HardwareInfo()
            }));
        }

        [Fact]
        public void NamedGroups_PrintWithoutUngroupedInfo_AndEmptyGroupsPrintNoHeader()
        {
            var report = Report(new InformationStore
            {
                Custom = new CustomInfo
                {
                    NamedInfos =
                    {
                        { "Empty", new InfoCollection() },
                        { "Plugins", new InfoCollection { { "Exporter", "1.2" } } }
                    }
                }
            });

            // With only named groups set, the "Custom info" header is dropped. A group with no
            // entries prints neither header nor name, and StartsWith shows that nothing, not even
            // a blank line, precedes the Plugins header.
            Assert.DoesNotContain("Custom info", report);
            Assert.DoesNotContain("Empty", report);
            Assert.StartsWith("-------- Plugins --------" + Environment.NewLine, report);
        }

        [Fact]
        public void InnerExceptions_AreNumberedPerLevel()
        {
            // The tree is outer → [first → [nested], second]. Each label pairs the position in the
            // parent's list with that list's length, so nested reads 1/1 rather than counting
            // across the tree. It is printed before second's 2/2 header, depth first.
            var first = Exception("first");
            first.InnerExceptionsInfo = new List<ExceptionInfo> { Exception("nested") };
            var outer = Exception("outer");
            outer.InnerExceptionsInfo = new List<ExceptionInfo> { first, Exception("second") };

            AssertInOrder(Report(new InformationStore { Exception = outer }),
                "Exception message:    outer",
                "--- Inner exception 1/2 ---" + Environment.NewLine,
                "Exception message:    first",
                "--- Inner exception 1/1 ---" + Environment.NewLine,
                "Exception message:    nested",
                "--- Inner exception 2/2 ---" + Environment.NewLine,
                "Exception message:    second");
        }

        [Fact]
        public void ExceptionDetails_SortAdditionalInfo_OmitItWhenAbsent_AndNameAMissingStackTrace()
        {
            var outer = Exception("outer");
            // Zeta is added before Alpha, yet the report must list Alpha first, so additional data
            // is sorted by key, not by insertion.
            outer.AdditionalPropertyData.Add("Zeta", "2");
            outer.AdditionalPropertyData.Add("Alpha", "1");
            outer.InnerExceptionsInfo = new List<ExceptionInfo> { Exception("inner", null) };

            var report = Report(new InformationStore { Exception = outer });

            AssertInOrder(report, "--- Additional exception info ---", "Alpha", "Zeta", "Exception message:    inner",
                "Stack trace:\r\nNo stack trace.\r\n");
            // The header appearing only once means the inner exception, which has no additional
            // data, prints no empty additional-info section.
            Assert.Equal(report.IndexOf("--- Additional exception info ---"), report.LastIndexOf("--- Additional exception info ---"));
        }

        [Fact]
        public void Modules_WithNoModules_StillPrintHeaderAndBothTitles()
        {
            // Unlike the other sections, Modules keeps its header and both list titles when both
            // lists are empty.
            AssertInOrder(Report(new InformationStore { Modules = new ModulesInfo() }),
                "---------------- Modules info ----------------",
                "====== Managed modules ======",
                "====== Native modules ======");
        }

        [Fact]
        public void ProcessesAndModules_AreListedByName()
        {
            var report = Report(new InformationStore
            {
                Modules = new ModulesInfo
                {
                    ManagedModulesInfo = { new ModulesInfo.ManagedModule { Name = "Zed.dll" }, new ModulesInfo.ManagedModule { Name = "Abc.dll" } },
                    NativeModulesInfo = { new ModulesInfo.Module { Name = "zlib.dll" }, new ModulesInfo.Module { Name = "advapi.dll" } }
                },
                Processes = new ProcessesInfo
                {
                    Info = { new ProcessesInfo.Process { Name = "zsh", Id = 1 }, new ProcessesInfo.Process { Name = "bash", Id = 2 } }
                }
            });

            // bash (id 2) comes before zsh (id 1), so processes are ordered by name, not id.
            AssertInOrder(report, "Abc.dll", "Zed.dll", "advapi.dll", "zlib.dll", "bash (id: 2)", "zsh (id: 1)");
        }
    }
}
