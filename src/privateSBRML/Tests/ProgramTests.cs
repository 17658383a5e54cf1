/*
 * Runs the ConsoleSBRML program as a child process to check CSV-to-SBRML conversion through files
 * and standard output, plus the round trip in Program. The static constructor writes a.csv and
 * converts it to a.sbrml once, in a fresh temp folder, before any test reads those files.
 */
using System.Diagnostics;
using System.IO;
using ConsoleSBRML;
using Xunit;

public class ProgramTests
{
    const string Csv = "time,A\n0,1\n0.5,1.23456789\n";
    static readonly string Dir = Directory.CreateTempSubdirectory().FullName + "/";

    static ProgramTests()
    {
        File.WriteAllText(Dir + "a.csv", Csv);
        Run(Dir + "a.csv", Dir + "a.sbrml");
    }

    static string Run(params string[] args)
    {
        Process process = Process.Start(new ProcessStartInfo("dotnet", ["ConsoleSBRML.dll", .. args]) { RedirectStandardOutput = true });
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        // The exit code must be 255 with no arguments and 0 otherwise, and output is read fully
        // before waiting.
        Assert.Equal(args.Length == 0 ? 255 : 0, process.ExitCode);
        return output;
    }

    [Fact]
    public void CsvToSbrmlAndBackThroughFiles()
    {
        Run(Dir + "a.sbrml", Dir + "b.csv");
        Assert.Equal(Csv, File.ReadAllText(Dir + "b.csv"));
    }

    [Fact]
    public void CsvToSbrmlAndBackThroughConsole()
    {
        Assert.Equal(File.ReadAllText(Dir + "a.sbrml"), Run(Dir + "a.csv"));
        Assert.Equal("time\tA\n0\t1\n0.5\t1.2346\n", Run(Dir + "a.sbrml"));
    }

    [Fact]
    public void NoArgumentsPrintsUsage() => Assert.Contains("Usage: ConsoleSBRML csv file", Run());

    [Fact]
    public void WrittenSbrmlSurvivesRoundTrip() => Assert.True(Program.RoundSBRMLTrip(Dir + "a.sbrml"));
}
