/*
 * Covers signing in and the session check: a seeded user lands on the dashboard, bad or empty
 * credentials show messages and grant nothing, and the bonus leave list renders its English
 * headings only for a signed-in browser.
 */
using Xunit;

public class SiteTests
{
    [Fact]
    public void SignInWithSeededUserLandsOnDashboardWithSession()
    {
        Browser browser = Browser.SignIn();
        Assert.Equal("/Dashboard_Quavilor.aspx", browser.Location);
        browser.Get("Dashboard_Quavilor.aspx");
        Assert.Equal(200, (int)browser.Response.StatusCode);
        Assert.Contains("Daily Deviated Log Status", browser.Html);
    }

    [Fact]
    public void WrongPasswordOrEmptyFieldSignsNobodyIn()
    {
        Browser browser = Browser.SignIn("admin", "wrong");
        Assert.Equal(200, (int)browser.Response.StatusCode);
        Assert.Contains("The user name or the password is wrong.", browser.Html);
        // An empty password gets its own message rather than the wrong-password one.
        browser.Post("btnLogin", "txtUserName=admin", "txtPassword=");
        Assert.Contains("Enter the user name and the password.", browser.Html);
        // Neither failed attempt created a session, so the protected page redirects to the index.
        browser.Get("Transactions/TA_UI/Transactions/BonusLeaveList.aspx");
        Assert.Equal("/index.aspx", browser.Location);
    }

    [Fact]
    public void BonusLeaveListShowsItsHeadingsFromEnglishResources()
    {
        Browser browser = Browser.Open("Transactions/TA_UI/Transactions/BonusLeaveList.aspx");
        Assert.Contains("<span id=\"lbl_HeaderBonusLeave\">Bonus Leave</span>", browser.Html);
        Assert.Contains("<span id=\"lbl_BonusLeaveAllocation\">Bonus Leave Allocation</span>", browser.Html);
        Assert.Contains("<span id=\"lbl_BonusLeaveApproval\">Bonus Leave Approval</span>", browser.Html);
    }

    [Fact]
    public void BonusLeaveListWithoutSignInIsSentToIndex()
    {
        // A new Browser carries no session, so the page answers 302 rather than rendering.
        Browser browser = new Browser();
        browser.Get("Transactions/TA_UI/Transactions/BonusLeaveList.aspx");
        Assert.Equal(302, (int)browser.Response.StatusCode);
        Assert.Equal("/index.aspx", browser.Location);
    }
}
