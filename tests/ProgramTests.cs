/*
 * Runs the built program under script so it gets a pseudo-terminal, reads its first two output
 * lines, and checks that the finalizer reported a different thread id from the main thread. It
 * then sends one key and expects exit code 0.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Finalizer
{
    public class ProgramTests
    {
        /// <summary>Runs the built program in a pseudo-terminal, which ReadKey needs.</summary>
        [Fact(Timeout = 60000)]
        public async Task FinalizerRunsOnAnotherThreadAndAKeyEndsTheProgram()
        {
            // The -e flag makes script return the child's exit code, so the ExitCode check below
            // reflects the program itself, and /dev/null discards the typescript file.
            var start = new ProcessStartInfo("script", "-qec \"dotnet Program.dll\" /dev/null")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using var program = Process.Start(start);
            var output = program.StandardOutput;
            var main = Regex.Match(await output.ReadLineAsync(), @"Program is running with thread id=(\d+)$");
            var finalizer = Regex.Match(await output.ReadLineAsync(), @"^Temp was finalized with thread id=(\d+)$");
            Assert.True(main.Success && finalizer.Success);
            // Compares the captured digit strings, so id 1 versus 2 passes.
            Assert.NotEqual(main.Groups[1].Value, finalizer.Groups[1].Value);
            program.StandardInput.Write('x');
            program.StandardInput.Flush();
            await program.WaitForExitAsync();
            Assert.Equal(0, program.ExitCode);
        }
    }
}
