/*
 * Tests a separate deleter program by loading its assembly and invoking its entry point with file
 * names. Each test gets a fresh temporary folder with a drivers subfolder, made the current folder
 * by the constructor; Dispose switches back and deletes it. A run is expected to return -1 on
 * failure and 0 on success.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the deleter's Main in a temporary current folder; under Mono the system folder is
    /// empty, so the drivers folder is taken relative to it.
    /// </summary>
    public class DriverDeleterTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string previous = Environment.CurrentDirectory;

        public DriverDeleterTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "drivers"));
            Environment.CurrentDirectory = folder;
        }

        public void Dispose()
        {
            // The previous folder is restored before the delete, so the process is not sitting in
            // the folder being removed.
            Environment.CurrentDirectory = previous;
            Directory.Delete(folder, true);
        }

        private static int Run(params string[] names)
        {
            MethodInfo main = Assembly.Load("System32DriverDeleter").EntryPoint;
            // The names array is wrapped in an object array so Main receives it as its single
            // string[] argument, and its result is cast to int.
            return (int)main.Invoke(null, new object[] { names });
        }

        [Fact]
        public void DeletesTheNamedFilesAndFailsForAMissingOne()
        {
            File.WriteAllText(Path.Combine(folder, "drivers", "a.sys"), "a");
            File.WriteAllText(Path.Combine(folder, "drivers", "b.sys"), "b");
            File.WriteAllText(Path.Combine(folder, "drivers", "keep.sys"), "k");

            // The missing name sits between two existing files, and b.sys is still expected gone,
            // so the run carries on past the failure but still returns -1.
            Assert.Equal(-1, Run("a.sys", "missing.sys", "b.sys"));

            Assert.False(File.Exists(Path.Combine(folder, "drivers", "a.sys")));
            Assert.False(File.Exists(Path.Combine(folder, "drivers", "b.sys")));
            Assert.True(File.Exists(Path.Combine(folder, "drivers", "keep.sys")));
            Assert.Equal(0, Run("keep.sys"));
        }

        [Fact]
        public void NoNamesIsAFailure()
        {
            Assert.Equal(-1, Run());
        }
    }
}
