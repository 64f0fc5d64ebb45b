/*
 * Exercises WaveCopy.exe end to end through its own Sandbox in each test: the test writes input
 * files, sets file and folder write times, and where needed seeds WaveCopy.INI with a folder and
 * time line. It then runs one mode and compares the sorted output listing, plus the INI or
 * WaveCopy.STN text. Several tests run a second time to show how the time stored by the first run
 * limits what the next run copies.
 */
using System.Globalization;

namespace WaveCopy.Tests;

public class WaveCopyTests
{
    [Fact]
    public void UsageMistakesAreLogged()
    {
        using var box = new Sandbox();
        Directory.CreateDirectory(box.At("in"));

        // The three calls are a missing third parameter, an unknown mode "123" and an input folder
        // that was never created; each assertion reads ErrorLog.txt as Run returns it after that
        // call.
        Assert.Contains("Please enter the required input parameters.", box.Run(box.At("in"), box.At("out")));
        Assert.Contains("Please enter one of the three command options for the third parameter.",
            box.Run(box.At("in"), box.At("out"), "123"));
        Assert.Contains("The input directory could not be found: " + box.At("missing"),
            box.Run(box.At("missing"), box.At("out"), "*.*"));
    }

    /// <summary>
    /// These two times fall on either side of the 01/01/2020 stored in the seeded INI lines, so
    /// anything set to Newer counts as changed and anything set to Older does not.
    /// </summary>
    static readonly DateTime Newer = new DateTime(2021, 6, 1), Older = new DateTime(2019, 6, 1);

    [Fact]
    public void AllFilesModeCopiesNewerTopLevelFilesAndAdvancesTheStoredTime()
    {
        using var box = new Sandbox();
        // The folder's name holds a comma, the INI line's own separator.
        box.Write("in,1/new.txt", Newer);
        box.Write("in,1/old.txt", Older);
        box.Write("in,1/sub/deep.txt", Newer);
        string ini = box.WorkPath("WaveCopy.INI");
        File.WriteAllText(ini, box.At("in,1") + ",01/01/2020 00:00:00\n/elsewhere,05/05/2019 00:00:00\n");

        box.Run(box.At("in,1"), box.At("out"), "*.*");

        Assert.Equal(new[] { "new.txt" }, box.Listing("out"));
        string[] lines = File.ReadAllLines(ini);
        Assert.Contains("/elsewhere,05/05/2019 00:00:00", lines);
        string stored = lines.Single(l => l.StartsWith(box.At("in,1") + ",")).Split(',')[2];
        // The stored time now lies past Newer, the newest copied file's time, so the next run
        // skips that file.
        Assert.True(DateTime.Parse(stored, CultureInfo.InvariantCulture) > Newer);

        // Nothing is newer now, so nothing is copied and the stored time stays.
        box.Run(box.At("in,1"), box.At("again"), "*.*");
        Assert.Empty(box.Listing("again"));
        // The second run copies nothing, and the INI file comes back line for line unchanged.
        Assert.Equal(lines, File.ReadAllLines(ini));
    }

    [Fact]
    public void SubFolderModeCopiesNewerFoldersAtTheirRelativePaths()
    {
        using var box = new Sandbox();
        box.Write("in/top.txt");
        box.Write("in/sub/a.txt");
        box.Write("in/sub/nest/b.txt");
        box.Write("in/old/c.txt", Older);
        // A file edited in place leaves its folder's write time as it was.
        box.Write("in/kept/d.txt");
        // Folder times are set only after every Write, since creating files inside a folder moves
        // that folder's write time.
        Directory.SetLastWriteTime(box.At("in/sub/nest"), Newer);
        Directory.SetLastWriteTime(box.At("in/sub"), Newer);
        Directory.SetLastWriteTime(box.At("in/old"), Older);
        Directory.SetLastWriteTime(box.At("in/kept"), Older);
        File.WriteAllText(box.WorkPath("WaveCopy.INI"), box.At("in") + ",01/01/2020 00:00:00\n");

        box.Run(box.At("in"), box.At("out"), "*");

        // top.txt is left out because it is not in a subfolder. kept/d.txt still arrives because
        // the file is newer than the stored time, although its folder is Older.
        Assert.Equal(new[] { "kept/d.txt", "sub/a.txt", "sub/nest/b.txt" }, box.Listing("out"));
        Assert.False(Directory.Exists(box.At("out/old")));

        // An input folder typed with a trailing separator is a new source with the same relative paths.
        box.Run(box.At("in") + "/", box.At("all"), "*");
        // "in/" has no INI line, so every subfolder file is copied, old/c.txt included, while
        // top.txt is still left out.
        Assert.Equal(new[] { "kept/d.txt", "old/c.txt", "sub/a.txt", "sub/nest/b.txt" }, box.Listing("all"));
    }

    [Fact]
    public void ExtensionModeCopiesTopLevelFilesOfThatExtension()
    {
        using var box = new Sandbox();
        box.Write("in/a.txt");
        box.Write("in/c.TXT");
        box.Write("in/b.DAT");

        box.Run(box.At("in"), box.At("out"), "*.txt");

        // The extension matches without regard to case, so c.TXT is copied alongside a.txt.
        Assert.Equal(new[] { "a.txt", "c.TXT" }, box.Listing("out"));
    }

    [Fact]
    public void ComModeCopiesNewerRecordingsPerStation()
    {
        using var box = new Sandbox();
        // A folder name with a '.' beside a recording's file with none, such as its par file.
        foreach (string name in new[] {
            "240315,123045,-5t,StnA,Rel1,Co.DAT", "240315,123045,-5t,StnA,Rel1,Co.CFG", "240315,123045,-5t,StnA,Rel1,Co.HDR",
            "240316,0900002500,-5t,StnA,Rel1,Co.DAT", "240316,0900002500,-5t,StnA,Rel1,Co.cfg",
            "240315,100000,-5t,StnB,Rel2,Co.DAT", "240315,100000,-5t,StnB,Rel2,Co.CFG", "240315,100000,-5t,StnB,Rel2,Co.inf",
            "240315,110000,-5t,StnC,Rel3,Co.DAT", "plain.DAT", "240315,123045,-5t,StnA,Rel1,Co" })
            box.Write("rec.1/" + name);

        box.Run(box.At("rec.1"), box.At("out"), "COM");

        // Every file of the StnA and StnB recordings arrives, whatever its extension. plain.DAT,
        // StnC's lone .DAT and the file without an extension do not.
        Assert.Equal(new[] {
            "240315,100000,-5t,StnB,Rel2,Co.CFG", "240315,100000,-5t,StnB,Rel2,Co.DAT", "240315,100000,-5t,StnB,Rel2,Co.inf",
            "240315,123045,-5t,StnA,Rel1,Co.CFG", "240315,123045,-5t,StnA,Rel1,Co.DAT", "240315,123045,-5t,StnA,Rel1,Co.HDR",
            "240316,0900002500,-5t,StnA,Rel1,Co.DAT", "240316,0900002500,-5t,StnA,Rel1,Co.cfg" },
            box.Listing("out"));
        string stn = box.WorkPath("WaveCopy.STN");
        // Each station keeps the time of its latest recording in month-first form. StnA's
        // "0900002500" becomes 09:00:00.2500, and its 240316 wins over 240315.
        Assert.Equal(new[] { "StnA,03/16/24 09:00:00.2500", "StnB,03/15/24 10:00:00" }, File.ReadAllLines(stn).Order());

        foreach (string name in new[] { "240314,080000,-5t,StnB,Rel2,Co.DAT", "240314,080000,-5t,StnB,Rel2,Co.CFG",
            "240317,080000,-5t,StnA,Rel1,Co.DAT", "240317,080000,-5t,StnA,Rel1,Co.CFG" })
            box.Write("rec.1/" + name);

        // A day-first culture reads the names and WaveCopy.STN month first all the same.
        box.Culture = "en_GB.UTF-8";
        box.Run(box.At("rec.1"), box.At("again"), "COM");

        // StnB's 240314 is older than its stored 03/15/24 10:00:00 and is skipped, while StnA's
        // 240317 is newer and is copied.
        Assert.Equal(new[] { "240317,080000,-5t,StnA,Rel1,Co.CFG", "240317,080000,-5t,StnA,Rel1,Co.DAT" }, box.Listing("again"));
        // Only StnA's line moves forward, and it stays month first under the en_GB culture.
        Assert.Equal(new[] { "StnA,03/17/24 08:00:00", "StnB,03/15/24 10:00:00" }, File.ReadAllLines(stn).Order());
    }
}
