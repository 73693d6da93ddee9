/*
 * Tests two pages built from a ParamMain. The offer page webBor takes its view and buy links from
 * the pair that Types selects, and shows the ERROR.html page under publicfunction.GetPath when the
 * view link is empty or null. The registration page RegCut shows the same non-empty machine code
 * each time it is built. It refuses a wrong key but still saves that key to the config file.
 */
using System.IO;
using System.Windows.Forms;
using client;
using Microsoft.Win32;
using Xunit;

public class PagesTests
{
    [Fact]
    public void OfferPagesTakeTheLinksOfTheirType()
    {
        ParamMain param = new ParamMain();
        param.ViewMapUrl = "http://127.0.0.1/map";
        param.BuyMapUrl = "http://127.0.0.1/buymap";
        param.ViewDataUrl = "http://127.0.0.1/data";
        param.BuyDataUrl = "http://127.0.0.1/buydata";
        param.ViewWpUrl = "";
        param.BuyWpUrl = "http://127.0.0.1/buywp";
        // These are the expected pairs for Types 0, 1 and 2; the third pair shows an empty view
        // link becoming the error page while its buy link is kept.
        string[][] links = { new[] { "http://127.0.0.1/map", "http://127.0.0.1/buymap" }, new[] { "http://127.0.0.1/data", "http://127.0.0.1/buydata" }, new[] { publicfunction.GetPath + "ERROR.html", "http://127.0.0.1/buywp" } };

        for (int types = 0; types < 3; types++)
        {
            param.Types = types;
            webBor page = new webBor(param);
            Assert.Equal(links[types], new[] { page.ViewUrl, page.BuyUrl });
        }

        // A link file without the node leaves the link null.
        param.Types = 1;
        param.ViewDataUrl = null;
        Assert.Equal(publicfunction.GetPath + "ERROR.html", new webBor(param).ViewUrl);
    }

    [Fact]
    public void RegistrationKeepsTheMachineCodeAndRefusesAWrongKey()
    {
        Config.Reset();
        // Passing false makes DeleteValue skip a missing value instead of throwing, so the test
        // also runs on a machine that never had the value.
        Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft").DeleteValue("CutMapWELRIREL", false);
        Home home = new Home();
        // The page receives the home form through the shared parameters, so the checks below can
        // read the home form's state label.
        home.paramM.ThisForm = home;

        RegCut page = new RegCut(home.paramM);
        string code = page.Controls["txtCode"].Text;
        Assert.NotEqual("", code);
        // A second page built from the same parameters must show the same code, so the code cannot
        // be drawn fresh for each page.
        Assert.Equal(code, new RegCut(home.paramM).Controls["txtCode"].Text);

        // The wrong key is stored as Key=... in the config. IsReg stays false, and both the home
        // form's label and the page's label show the same unregistered text.
        Assert.False(page.Register("0000-0000-0000-0000"));
        Assert.Contains("Key=0000-0000-0000-0000", File.ReadAllText(Config.Path));
        Assert.False(home.paramM.IsReg);
        Assert.Equal("未注册", home.Controls.Find("lblregstate", true)[0].Text);
        Assert.Equal("未注册", page.Controls["lblState"].Text);
    }
}
