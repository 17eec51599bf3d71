using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

// The program keeps its work area, localizer and tools manager in static instances, so the tests
// run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The program finds Data\ beside Application.ExecutablePath and reads its arguments from its
/// command line; under the test host that line is the host's, so the tests set the line of a real
/// start (Mono's embedding API) and put the host's back afterwards.
/// </summary>
static class CommandLine
{
	[DllImport("__Internal")]
	static extern int mono_runtime_set_main_args(int argc, string[] argv);

	/// <summary>
	/// Sets the line "BradanorSA.exe args" (the program in the output folder) and returns the
	/// host's line.
	/// </summary>
	public static string[] Set(params string[] args)
	{
		string[] host = Environment.GetCommandLineArgs();
		string[] line = new string[args.Length + 1];
		line[0] = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BradanorSA.exe");
		args.CopyTo(line, 1);
		mono_runtime_set_main_args(line.Length, line);
		return host;
	}

	public static void Restore(string[] host)
	{
		mono_runtime_set_main_args(host.Length, host);
	}
}
