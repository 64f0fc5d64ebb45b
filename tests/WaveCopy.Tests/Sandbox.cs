using System.Diagnostics;
using System.Reflection;

namespace WaveCopy.Tests;

/// <summary>
/// A fresh temporary folder holding a working folder ("work") and the test's own input, in which
/// the built WaveCopy.exe is started under mono as a user starts it.
/// </summary>
public sealed class Sandbox : IDisposable
{
    static readonly string Exe = typeof(Sandbox).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
        .Single(a => a.Key == "WaveCopyExe").Value!;

    public string Root { get; } = Directory.CreateTempSubdirectory("wavecopy-").FullName;

    public string WorkDir => Path.Combine(Root, "work");

    public Sandbox() => Directory.CreateDirectory(WorkDir);

    /// <summary>The LC_ALL that Run gives WaveCopy.exe, and so its culture.</summary>
    public string Culture { get; set; } = "C";

    public string At(string relative) => Path.Combine(Root, relative);

    /// <summary>Writes a file below Root, with the given last write time when one is given.</summary>
    public void Write(string relative, DateTime? lastWrite = null)
    {
        string path = At(relative);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, relative);
        if (lastWrite != null)
            File.SetLastWriteTime(path, lastWrite.Value);
    }

    /// <summary>Runs WaveCopy.exe with the arguments and returns what it wrote to ErrorLog.txt.</summary>
    public string Run(params string[] args)
    {
        var start = new ProcessStartInfo("mono") { WorkingDirectory = WorkDir, UseShellExecute = false };
        start.ArgumentList.Add(Exe);
        foreach (string arg in args)
            start.ArgumentList.Add(arg);
        start.Environment["MONO_IOMAP"] = "all";
        start.Environment["LC_ALL"] = Culture;
        using (Process process = Process.Start(start)!)
            Assert.True(process.WaitForExit(60000), "WaveCopy.exe did not end");
        return File.ReadAllText(WorkPath("ErrorLog.txt"));
    }

    public string WorkPath(string name) => Path.Combine(WorkDir, name);

    /// <summary>The files below a folder of Root, as sorted relative paths with '/'.</summary>
    public string[] Listing(string relative) =>
        Directory.GetFiles(At(relative), "*", SearchOption.AllDirectories)
            .Select(f => Path.GetRelativePath(At(relative), f).Replace('\\', '/'))
            .Order(StringComparer.Ordinal).ToArray();

    public void Dispose() => Directory.Delete(Root, true);
}
