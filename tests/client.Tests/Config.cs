using System.IO;
using client;
using Xunit;

// The pages share config.ini beside the program and the registry, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

internal static class Config
{
    public static string Path
    {
        get { return publicfunction.GetPath + "config.ini"; }
    }

    /// <summary>
    /// The config.ini that Home_Load writes on a first start.
    /// </summary>
    public static void Reset()
    {
        File.WriteAllText(Path, "[Register]\nKey=\n[CutConfig]\nlng=\nlat=\nminzoom=\nmaxzoom=\nthiszoom=\n");
    }
}
