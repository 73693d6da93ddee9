using System.IO;
using client;
using Xunit;

public class OperateIniFileTests
{
    private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

    [Fact]
    public void ReadsAndWritesAnExistingFileOnly()
    {
        string file = this.folder + "\\config.ini";
        File.WriteAllText(file, "[Register]\r\nKey=abc\r\n[CutConfig]\r\nlng=\r\n");

        Assert.Equal("abc", OperateIniFile.ReadIniData("Register", "Key", "none", file));
        Assert.Equal("none", OperateIniFile.ReadIniData("Register", "Missing", "none", file));
        Assert.True(OperateIniFile.WriteIniData("CutConfig", "lng", "116.404", file));
        Assert.Equal("116.404", OperateIniFile.ReadIniData("CutConfig", "lng", "none", file));

        string missing = this.folder + "\\missing.ini";
        Assert.Equal("", OperateIniFile.ReadIniData("Register", "Key", "none", missing));
        Assert.False(OperateIniFile.WriteIniData("Register", "Key", "abc", missing));
        Assert.False(File.Exists(missing));
    }

    [Fact]
    public void KeepsTheProfileRules()
    {
        string file = Path.Combine(this.folder, "rules.ini");
        File.WriteAllText(file, "[Register]\nKey=\n\n[CutConfig]\nlng=1\n");

        // Names match without regard to case, and the key keeps its place.
        Assert.True(OperateIniFile.WriteIniData("register", "KEY", "x", file));
        // A missing key goes to the end of its section, a missing section to the end of the file.
        Assert.True(OperateIniFile.WriteIniData("CUTCONFIG", "lat", "2", file));
        Assert.True(OperateIniFile.WriteIniData("Register", "User", "y", file));
        Assert.True(OperateIniFile.WriteIniData("Other", "a", "b", file));
        Assert.Equal(new[] { "[Register]", "Key=x", "User=y", "", "[CutConfig]", "lng=1", "lat=2", "[Other]", "a=b" },
            File.ReadAllText(file).Replace("\r", "").TrimEnd('\n').Split('\n'));

        // A value is cut to the 1024-character buffer less its terminator.
        Assert.True(OperateIniFile.WriteIniData("Other", "a", new string('v', 1100), file));
        Assert.Equal(1023, OperateIniFile.ReadIniData("Other", "a", "", file).Length);
    }
}
