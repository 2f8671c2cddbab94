/*
 * Runs the built Updater.exe under mono as a child process and checks its exit code and what it
 * does: 205 for any argument count other than two, 210 for a missing launcher, 0 after stopping
 * the named process and starting the launcher, and -1 when the launcher cannot start. Each test
 * works in a fresh temporary directory from TempDir.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace JalvaTor.Tests
{
	/// <summary>The Updater run as FrmSynchronization runs it: Updater.exe &lt;launcher&gt; &lt;process name&gt;.</summary>
	public class UpdaterTests
	{
		static readonly string UpdaterExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater.exe");

		static int RunUpdater(params string[] args)
		{
			// Each argument is wrapped in double quotes so that a path with spaces stays a single
			// argument.
			var psi = new ProcessStartInfo("mono", "\"" + UpdaterExe + "\" " + string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")))
			{ UseShellExecute = false };
			using (var p = Process.Start(psi))
			{
				// A run longer than 60 seconds fails the test here, before ExitCode is read.
				Assert.True(p.WaitForExit(60000));
				return p.ExitCode;
			}
		}

		static string TempDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "updtest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		static void MakeExecutable(string path) =>
			Process.Start(new ProcessStartInfo("chmod", "+x \"" + path + "\"") { UseShellExecute = false }).WaitForExit();

		[Fact]
		public void OtherThanTwoArgumentsExits205()
		{
			Assert.Equal(205, RunUpdater());
			Assert.Equal(205, RunUpdater("a", "b", "c"));
		}

		[Fact]
		public void MissingLauncherExits210()
		{
			Assert.Equal(210, RunUpdater(Path.Combine(TempDir(), "missing.exe"), "nothing"));
		}

		[Fact]
		public void StopsTheNamedProcessThenStartsTheLauncher()
		{
			string dir = TempDir();
			string procName = "upd" + new Random().Next(10000, 99999);
			string copy = Path.Combine(dir, procName);
			// A copy of sleep under a random name gives a process whose name no other running
			// process shares.
			File.Copy("/bin/sleep", copy);
			MakeExecutable(copy);
			Process victim = Process.Start(new ProcessStartInfo(copy, "300") { UseShellExecute = false });

			string mark = Path.Combine(dir, "mark.txt");
			string launcher = Path.Combine(dir, "launcher.sh");
			File.WriteAllText(launcher, "#!/bin/sh\necho started > \"" + mark + "\"\n");
			MakeExecutable(launcher);

			// The name is passed in upper case, so the test also requires the updater to find the
			// process regardless of case.
			Assert.Equal(0, RunUpdater(launcher, procName.ToUpper()));
			Assert.True(victim.WaitForExit(10000));
			// The launcher may write its mark after the updater has returned, so this polls for up
			// to 100 × 100 ms.
			for (int i = 0; i < 100 && !File.Exists(mark); i++) Thread.Sleep(100);
			Assert.True(File.Exists(mark));
		}

		[Fact]
		public void LauncherThatCannotStartExitsMinusOne()
		{
			string launcher = Path.Combine(TempDir(), "launcher.bin");
			File.WriteAllBytes(launcher, new byte[] { 0, 1, 2, 3 });
			// Only the low byte is compared, because a process exit status on Unix is reported as
			// 0 to 255, so -1 comes back as 255.
			Assert.Equal(-1 & 0xFF, RunUpdater(launcher, "nothing") & 0xFF);
		}
	}
}
