namespace WaveCopy.Tests;

public class WaveCopyTests
{
    [Fact]
    public void UsageMistakesAreLogged()
    {
        using var box = new Sandbox();
        Directory.CreateDirectory(box.At("in"));

        Assert.Contains("Please enter the required input parameters.", box.Run(box.At("in"), box.At("out")));
        Assert.Contains("Please enter one of the three command options for the third parameter.",
            box.Run(box.At("in"), box.At("out"), "123"));
        Assert.Contains("The input directory could not be found: " + box.At("missing"),
            box.Run(box.At("missing"), box.At("out"), "*.*"));
    }
}
