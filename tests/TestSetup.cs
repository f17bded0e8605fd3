using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace zenmevik.Tests
{
    /// <summary>Settings, database and log of the test run go to a fresh temp folder.</summary>
    static class TestSetup
    {
        [ModuleInitializer]
        internal static void Init()
        {
            string home = Path.Combine(Path.GetTempPath(), "zenmevik-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("ZENMEVIK_HOME", home);
        }
    }
}
