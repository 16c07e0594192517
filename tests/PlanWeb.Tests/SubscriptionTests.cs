/*
 * Runs the licence checks of WebUser and the Listener page's MyPlanWeb update against a new
 * TestSite. Each test checks the answer text, the files left in the site folder and the permission
 * flags afterwards.
 */
using System.IO;
using Xunit;

// The licence gate as it stands on a fresh site: no PlanWin.pp, no PlanWeb.pp.
public class SubscriptionTests
{
    [Fact]
    public void FreshSiteCanNeitherViewNorXmlAndSaysWhy()
    {
        // The site is built only for what its constructor sets up: HttpContext.Current with a
        // session, and the AppDomain's site folder.
        new TestSite("login.aspx");
        Assert.False(WebUser.CanView());
        Assert.False(WebUser.CanXML());
        Assert.False(WebUser.IsDemo());
        Assert.Contains("PlanWeb.pp is missing", WebUser.WebPPErrorInfo("<br/>"));
        Assert.Empty(WebUser.GetMerchantIDs());
    }

    [Fact]
    public void MyPlanWebUpdateIsRefusedWithoutAMatchingPlanWin()
    {
        // no posted UserNo, the -1 of a missing PlanWin.pp or 0 included, matches a missing PlanWin.pp
        foreach (string sUserNo in new string[] { "1234", "-1", "0" })
        {
            // Each loop pass makes its own TestSite, so each UserNo starts in a new folder with no
            // files from the previous pass.
            TestSite site = new TestSite("Listener.aspx", "", "<MyPlanWeb><UserNo>" + sUserNo + "</UserNo><CanDo>7</CanDo><MerchantIds>m1</MerchantIds><DateEnd>12/31/2099</DateEnd></MyPlanWeb>");
            string sAnswer = site.Run(new Listener());
            Assert.Contains("Did not update the file. User numbers don't match!", sAnswer);
            Assert.Contains("PlanWin.pp:  PlanWin.pp is missing", sAnswer);
            Assert.False(File.Exists(site.Dir + "App_Data/PlanWeb.pp"));
            // The refused update is still recorded: the posted XML, its UserNo included, is
            // expected in JobRequests/_PlanWebUpdate.
            Assert.Contains("<UserNo>" + sUserNo + "</UserNo>", File.ReadAllText(site.Dir + "JobRequests/_PlanWebUpdate"));
            Assert.False(WebUser.CanXML());
            Assert.EndsWith("PW_WEBUSER_CANNOT_DO", sAnswer);
        }
    }

    [Fact]
    public void ListenerPostWithoutAContentTypeIsNotReadAndStopsAtTheGate()
    {
        // With ContentType null, GetKnownRequestHeader reports no content type even though a body
        // is preloaded.
        TestSite site = new TestSite("Listener.aspx", "", "<MyPlanWeb><UserNo>1234</UserNo></MyPlanWeb>") { ContentType = null };
        Assert.Equal("PW_WEBUSER_CANNOT_DO", site.Run(new Listener()));
        // Unlike the refused update above, which still writes _PlanWebUpdate, a post without a
        // content type leaves no such file.
        Assert.False(File.Exists(site.Dir + "JobRequests/_PlanWebUpdate"));
    }
}
