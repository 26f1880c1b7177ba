/*
 * Exercises the policy configuration page: loading shows the seeded PolicyConfig row, and a save
 * is read back on reload. A ticked rule with no value, or a missing folder, is refused with an
 * alert. Group rights decide whether the save button shows or whether the user is redirected. Each
 * test resets the database first, so the policy row starts from its seed.
 */
using Xunit;

public class PolicyTests
{
    [Fact]
    public void LoadShowsTheStoredPolicy()
    {
        Db.Reset();
        // The stored process date is written year first and is expected back day first, with the
        // continuous-absent box unticked.
        Db.Run("UPDATE PolicyConfig SET DataProcessDate = '2025-03-04', Cont_Absent = false");
        Browser browser = Browser.Open("Masters/Policy_Config.aspx");
        Assert.Equal("13:00", browser.Value("txtDailyHrs"));
        Assert.Equal("02:00", browser.Value("txtAfterShiftStart"));
        Assert.Equal("01:00", browser.Value("txtunblockingHrs"));
        Assert.Equal("75", browser.Value("txtQuarterDeviationHrs"));
        Assert.Equal("04/03/2025", browser.Value("txtProcessDate"));
        Assert.Contains("name=\"chkboxDailyRqrd\" checked=\"checked\"", browser.Html);
        Assert.DoesNotContain("name=\"chkboxContinuousAbsent\" checked=\"checked\"", browser.Html);
        Assert.Contains("EnableDisableControls(6);", browser.Html);
    }

    [Fact]
    public void SavedValuesAreReadBack()
    {
        Db.Reset();
        Browser browser = Browser.Open("Masters/Policy_Config.aspx");
        // A field named without a value is sent empty, so the quarterly rule is posted unticked.
        browser.Post(null, "__EVENTTARGET=btn_save", "txtDailyHrs=12:30", "txtdayDeviation=6", "chkboxQuarterlyDeviation", "txtAfterShiftStart=01:15",
            "txtunblockingHrs=00:45", "txtApprovedAttendance=/tmp", "txtuserName=api", "txtpwd=secret", "txtProcessDate=01/12/2025");
        Assert.Contains("alert('Policy Configuration is saved successfully');", browser.Html);
        browser = Browser.Open("Masters/Policy_Config.aspx");
        Assert.Equal("12:30", browser.Value("txtDailyHrs"));
        Assert.Equal("6", browser.Value("txtdayDeviation"));
        // With the quarterly rule unticked, its hours come back as 0.
        Assert.Equal("0", browser.Value("txtQuarterDeviationHrs"));
        Assert.DoesNotContain("name=\"chkboxQuarterlyDeviation\" checked=\"checked\"", browser.Html);
        Assert.Equal("01:15", browser.Value("txtAfterShiftStart"));
        Assert.Equal("00:45", browser.Value("txtunblockingHrs"));
        Assert.Equal("/tmp", browser.Value("txtApprovedAttendance"));
        // The stored password is in neither the page nor its view state, and a save that leaves it blank keeps it.
        Assert.DoesNotContain("secret", browser.Html + System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(browser.Value("__VIEWSTATE"))));
        Assert.Equal("01/12/2025", browser.Value("txtProcessDate"));
        // Db.Run joins the columns with "|"; a count of 1 shows that the save updated the one
        // policy row rather than adding another.
        Assert.Equal("1|1", Db.Run("SELECT count(*), max(ModifiedBy) FROM PolicyConfig"));
        browser.Post(null, "__EVENTTARGET=btn_save");
        Assert.Equal("secret", Db.Run("SELECT password FROM PolicyConfig"));
    }

    [Theory]
    [InlineData("txtDailyHrs", "Enter Daily Hours Value before saving")]
    [InlineData("txtdayDeviation", "Enter Day Value before saving")]
    [InlineData("txtWeeklyDeviationHrs", "Enter Weekly Hours value before saving")]
    [InlineData("txtQuarterDeviationHrs", "Enter Quarterly OT Hours value before saving")]
    [InlineData("txtContinuousAbsentdays", "Enter continuously Absent Day value before saving")]
    [InlineData("txtAfterShiftStart", "Enter hours into block employee card after x hours from the shift start time field.")]
    [InlineData("txtApprovedAttendance=/no/such/folder", "Specified Folder is not available in the current System")]
    public void TickedRuleWithoutValueOrMissingFolderIsRefused(string field, string alert)
    {
        Db.Reset();
        Browser browser = Browser.Open("Masters/Policy_Config.aspx");
        // A field given with "=" is posted as written; a bare name is posted blank, which leaves
        // its rule without a value.
        browser.Post(null, "__EVENTTARGET=btn_save", field.Contains('=') ? field : field + "=");
        Assert.Contains(alert, browser.Html);
        // ModifiedBy stays empty, so the refused save wrote nothing to the policy row.
        Assert.Equal("", Db.Run("SELECT ModifiedBy FROM PolicyConfig"));
    }

    [Fact]
    public void GroupRightsDecideTheSaveButtonAndTheAccess()
    {
        Db.Reset();
        // The Viewer group gets one rights row and the Clerk group gets none; the new employees
        // are linked to groups 2 and 3 and sign in with their own credentials.
        Db.Run("INSERT INTO UserGroups (UserGroupName) VALUES ('Viewer'), ('Clerk'); INSERT INTO UserRights VALUES (2, 307, 0);"
            + "INSERT INTO Employees (EmpCardNo, EmpName, UserName, Password, UserGroup_Id) VALUES ('V1', 'Viewer', 'viewer', 'pw', 2), ('C1', 'Clerk', 'clerk', 'pw', 3)");
        // The default session, opened without credentials, sees the save button.
        Assert.Contains("id=\"btn_save\"", Browser.Open("Masters/Policy_Config.aspx").Html);
        Browser viewer = Browser.Open("Masters/Policy_Config.aspx", "viewer", "pw");
        Assert.Equal(200, (int)viewer.Response.StatusCode);
        Assert.DoesNotContain("id=\"btn_save\"", viewer.Html);
        Browser clerk = Browser.Open("Masters/Policy_Config.aspx", "clerk", "pw");
        // A user whose group has no rights row for the page is redirected to the master landing
        // page.
        Assert.Equal("/Masters/MasterLandingPage.aspx", clerk.Location);
    }
}
