/*
 * Runs the built toolset executable under mono as a child process and checks its exit code,
 * standard output and standard error for three command lines. The cases are an unknown switch, a
 * backup against a server at port 1 that nothing answers on, and a plain patch against that
 * server. Each test goes through Run.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Timex.Tests.Toolset
{
    /// <summary>
    /// The toolset program as it is started: its switches, and a server that is not there (127.0.0.1, port 1).
    /// </summary>
    public sealed class ProgramTests
    {
        [Fact]
        public void AnUnknownSwitchIsRefusedWithTheParsersHelp()
        {
            // The parser is expected to name the unknown switch and list the accepted ones on
            // standard error, with nothing on standard output.
            var (exitCode, output, errors) = Run("--backupFromPatch --repairAll");

            Assert.Equal(1, exitCode);
            Assert.Contains("Option 'repairAll' is unknown.", errors);
            Assert.Contains("--fixInvisibleProblems", errors);
            Assert.Equal(string.Empty, output);
        }

        [Fact]
        public void AMissingServerEndsTheBackupAskedForAndThePatchIsNotStarted()
        {
            // The backup is expected to stop at 0 of 100, so the patch that would follow must
            // never be logged.
            var (exitCode, output, errors) = Run("--server 127.0.0.1,1 --database Timex --user sa --password secret --backupFromPatch");

            Assert.Equal(1, exitCode);
            Assert.Contains("Резервное копирование базы данных: 0 из 100", output);
            Assert.DoesNotContain("Patch", output);
            Assert.Contains("В процессе выполнения возникла ошибка: ", errors);
        }

        [Fact]
        public void AMissingServerFailsThePatchAtItsScript()
        {
            // Without --backupFromPatch the run goes straight to the patch, whose one script fails
            // at 0 of 1.
            var (exitCode, output, errors) = Run("--server 127.0.0.1,1 --database Timex");

            Assert.Equal(1, exitCode);
            Assert.Contains("Задача Обновление базы данных (Patch) начата", output);
            Assert.Contains("Запускаю скрипт обновления: 0 из 1", output);
            Assert.Contains("Задача Обновление базы данных не выполнена, код 0", output);
            Assert.NotEqual(string.Empty, errors.Trim());
        }

        private static (int, string, string) Run(string arguments)
        {
            var program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TallaRen.Timex.DatabaseToolset.exe");
            // The program path is quoted so that a base directory with spaces stays one argument
            // for mono.
            var start = new ProcessStartInfo("mono", $"\"{program}\" {arguments}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var process = Process.Start(start))
            {
                // Standard error is drained asynchronously while standard output is read
                // synchronously, so neither redirected pipe fills up and blocks the child.
                var errors = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output, errors.Result);
            }
        }
    }
}
