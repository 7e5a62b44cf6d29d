using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LoggerLibrary;
using Xunit;

namespace Tests.LoggerLibraryTests
{
    public class ActionLoggerTests : IDisposable
    {
        static readonly string ConfigPath = typeof(ActionLogger).Assembly.Location + ".config";
        readonly string original = File.ReadAllText(ConfigPath);
        const string Library = "ActionLoggerTests";
        readonly string logFile = Path.Combine(Path.GetTempPath(), "actionlogger-" + Guid.NewGuid() + ".txt");

        // The logger reads its own .dll.config once, when the singleton is made. Mono may still
        // hold the file the last logger read, so each version is written as a new file.
        static void WriteConfig(string text)
        {
            File.Delete(ConfigPath);
            File.WriteAllText(ConfigPath, text);
        }

        // A logger that is collected clears the static lock of every logger in its finalizer, so the
        // loggers these tests set aside are kept alive.
        static readonly List<ActionLogger> setAside = new List<ActionLogger>();

        static void ResetLogger()
        {
            FieldInfo instance = typeof(ActionLogger).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
            setAside.Add((ActionLogger)instance.GetValue(null));
            instance.SetValue(null, null);
        }

        ActionLogger LoggerWith(string verbose)
        {
            WriteConfig(original
                .Replace("<value>False</value>", "<value>" + verbose + "</value>")
                .Replace("<value></value>", "<value>" + logFile + "</value>")
                // Other tests' background threads log too; only this library's lines pass.
                .Replace("</LoggerLibrary.Properties.Settings>",
                    "<setting name=\"includedBinary\" serializeAs=\"String\"><value>" + Library + "</value></setting></LoggerLibrary.Properties.Settings>"));
            ResetLogger();
            return ActionLogger.GetInstance;
        }

        public void Dispose()
        {
            WriteConfig(original);
            ResetLogger();
            File.Delete(logFile);
        }

        [Fact]
        public void VerboseLogWritesTheLineToTheConfiguredFile()
        {
            LoggerWith("True").Log(Library, "ModelBuilder", "BuildModel", "Begin");
            Assert.Contains("Library: " + Library + " Class: ModelBuilder Method: BuildModel Message: Begin", File.ReadAllText(logFile));
        }

        [Fact]
        public void ExcludedClassAndQuietLogWriteNothing()
        {
            LoggerWith("True").Log(Library, "IntegrityValidator", "ValidateIntegrity", "Begin");
            LoggerWith("False").Log(Library, "ModelBuilder", "BuildModel", "Begin");
            Assert.False(File.Exists(logFile));
        }
    }
}
