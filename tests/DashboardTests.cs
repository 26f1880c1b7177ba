/*
 * Each test drives the started site through Browser: it signs in, posts the dashboard form and
 * reads each chart back as argument=value pairs. The tests share one database and run one at a
 * time. Every test but the last starts with Db.Reset and seeds attendance with Db.Days. Dates are
 * taken relative to today, so the seeded days fall in the current or the previous year.
 */
using System.Globalization;
using Xunit;

public class DashboardTests
{
    // A date inside the January-April band of last year, and the Monday of a week of last year.
    static readonly DateTime Day0 = new DateTime(DateTime.Today.Year - 1, 3, 2);
    static readonly DateTime Monday = WeekStart(new DateTime(DateTime.Today.Year - 1, 6, 1));

    /// <summary>
    /// The sum plus 6, mod 7, counts the days since Monday: Sunday (0) gives 6, Monday (1) gives 0
    /// and Wednesday (3) gives 2. Subtracting that count lands on the Monday on or before the day.
    /// </summary>
    static DateTime WeekStart(DateTime day) => day.AddDays(-(((int)day.DayOfWeek + 6) % 7));

    [Fact]
    public void FirstLoadShowsPolicyLabelsDatesYearsAndCharts()
    {
        Db.Reset();
        // Daily_Hrs is kept in minutes, so 600 minutes should appear as the 10 Hrs label asserted
        // below.
        Db.Run("UPDATE PolicyConfig SET Daily_Hrs = 600, Day_Value = 5");
        DateTime today = DateTime.Today;
        // 601 minutes is one over the 600-minute limit, so this row is the only daily deviation.
        // It falls today, so it also shows up in the week and month charts.
        Db.Days("E1", today, "P601");
        // E2 is present on the four days before today, so today would be its fifth day in a row.
        // The expected chart counts this.
        Db.Days("E2", today.AddDays(-4), "P60 P60 P60 P60");
        Db.Days("E3", today.AddDays(-7), "A A A A A A A");
        Browser browser = Browser.Open("Dashboard_Quavilor.aspx");

        Assert.Contains("<label for=\"chkboxDaily\">10 Hrs</label>", browser.Html);
        Assert.Contains("<label for=\"chkboxMonth_Present\">5th Day</label>", browser.Html);
        DateTime monday = WeekStart(today);
        Assert.Equal(Db.Date(today.AddDays(-1)), browser.Value("txtFromdate1"));
        Assert.Equal(Db.Date(today), browser.Value("txtFromdate2"));
        Assert.Equal(Db.Date(monday), browser.Value("txtFromdate3"));
        Assert.Equal(Db.Date(monday.AddDays(6)), browser.Value("txtFromdate4"));
        Assert.Contains("<option selected=\"selected\" value=\"" + today.Year + "\">", browser.Html);
        Assert.Contains("<option value=\"" + (today.Year - 10) + "\">", browser.Html);
        Assert.DoesNotContain("<option value=\"" + (today.Year - 11) + "\">", browser.Html);

        Assert.Equal("10 Hrs=1;5th Day=0;Weekly 60 Hrs=0;Quart. 75 OT Hrs=0;Contin. 8 Days=0", browser.Chart("devxChart_Daily"));
        Assert.Equal("5th Day=1;Contin. 8 Days=1", browser.Chart("devxChart_Expected"));
        // Active is 4: the three seeded employees plus the seeded admin used to sign in.
        Assert.Equal("Blocked=0;Active=4", browser.Chart("devxChart_BlockedActive"));
        Assert.Equal(string.Join(";", Enumerable.Range(0, 7).Select(i => (i + 1) + monday.AddDays(i).ToString("ddd", CultureInfo.InvariantCulture) + "=" + (monday.AddDays(i) == today ? 1 : 0))),
            browser.Chart("devxBarChar_Weekly_DailyDeviation"));
        Assert.Equal(string.Join(";", Enumerable.Range(1, 12).Select(m => CultureInfo.InvariantCulture.DateTimeFormat.GetAbbreviatedMonthName(m) + "=" + (m == today.Month ? 1 : 0))),
            browser.Chart("devxChart_Monthly"));
    }

    [Fact]
    public void DailySearchCountsEachKindFromItsThresholdAndBreaksRuns()
    {
        Db.Reset();
        // The default limit here is 780 minutes (13 Hrs), so only the 781-minute day counts. Every
        // kind in this test has exactly one case, so every bar reads 1.
        Db.Days("D1", Day0, "P780 - P781");                             // daily: over 780 minutes only
        Db.Days("P1", Day0, "P60 P60 P60 P60 P60 P60 P60");             // the 7th present day
        // The absent day splits the run into 3 and 6 present days, so neither reaches 7.
        Db.Days("P2", Day0, "P60 P60 P60 A P60 P60 P60 P60 P60 P60");   // an absent day breaks the run
        Db.Days("P3", Day0, "P60 P60 P60 P60 - P60 P60 P60");           // so does a day without a row
        Db.Days("A1", Day0, "A A A A A A A A");                         // the 8th absent day
        Db.Days("A2", Day0, "A A A A A A A");
        // Five days of 720 minutes are 3600 minutes, exactly 60 hours, which is not over the
        // limit. W2's extra minute makes 3601.
        Db.Days("W1", Day0, "P720 P720 P720 P720 P720");                // 60 hours in seven days
        Db.Days("W2", Day0, "P720 P720 P720 P720 P721");                // over 60 hours
        // 4500 overtime minutes are exactly 75 hours. The second day's one minute pushes the total
        // over.
        Db.Days("Q1", Day0, "P60/4500 P60/1");                          // over 75 OT hours in the band
        Browser browser = Browser.Open("Dashboard_Quavilor.aspx");

        browser.Post("btnDailyDeviation", "txtFromdate1=" + Db.Date(Day0), "txtFromdate2=" + Db.Date(Day0.AddDays(9)));
        Assert.Equal("13 Hrs=1;7th Day=1;Weekly 60 Hrs=1;Quart. 75 OT Hrs=1;Contin. 8 Days=1", browser.Chart("devxChart_Daily"));

        // A bare name removes the field from the post, which unticks that checkbox. The 0 flag
        // then drops the kind from the chart through the substr filter. The dates already posted
        // stay in the returned page's fields.
        browser.Post("btnDailyDeviation", "chkboxDaily", "chkboxAbsent");
        Assert.Equal("7th Day=1;Weekly 60 Hrs=1;Quart. 75 OT Hrs=1", browser.Chart("devxChart_Daily"));
        Assert.Equal("Blocked=0;Active=10", browser.Chart("devxChart_BlockedActive"));
    }

    [Fact]
    public void QuarterlyOvertimeStartsAgainWithEachFourMonthBand()
    {
        Db.Reset();
        // April 30 lies in the Jan-Apr band ((4-1)/4*4+1 = 1) and May 1 in the May-Aug band
        // ((5-1)/4*4+1 = 5). Neither band alone passes 75 hours.
        Db.Days("Q1", new DateTime(Day0.Year, 4, 30), "P60/4500 P60/1");
        Browser browser = Browser.Open("Dashboard_Quavilor.aspx");
        browser.Post("btnDailyDeviation", "txtFromdate1=" + Db.Date(Day0), "txtFromdate2=" + Db.Date(Day0.AddMonths(6)));
        Assert.Equal("13 Hrs=0;7th Day=0;Weekly 60 Hrs=0;Quart. 75 OT Hrs=0;Contin. 8 Days=0", browser.Chart("devxChart_Daily"));
    }

    [Fact]
    public void BlockedSearchCountsBlockedAndActiveEmployees()
    {
        Db.Reset();
        Db.Days("B1", Day0, "P60");
        Db.Days("B2", Day0, "P60");
        Db.Run("UPDATE Employees SET IsBlocked = true WHERE EmpCardNo = 'B2'");
        Browser browser = Browser.Open("Dashboard_Quavilor.aspx");
        browser.Post("btnBlockedsearch");
        // Active is 2: B1 plus the seeded admin.
        Assert.Equal("Blocked=1;Active=2", browser.Chart("devxChart_BlockedActive"));
        browser.Post("btnBlockedsearch", "txtEmployeeID_Blocked=B1");
        Assert.Equal("Blocked=0;Active=1", browser.Chart("devxChart_BlockedActive"));
    }

    [Fact]
    public void WeeklySearchCountsEachOfTheSevenDays()
    {
        Db.Reset();
        // E1 is over the limit on Monday and Wednesday. E2 is over on Wednesday, and its second
        // day is next Monday, outside the seven days. That gives Mon=1 and Wed=2.
        Db.Days("E1", Monday, "P800 - P800");
        Db.Days("E2", Monday.AddDays(2), "P800 - - - - P800");
        Browser browser = Browser.Open("Dashboard_Quavilor.aspx");
        browser.Post("btnWeekSearch", "chkboxDaily", "txtFromdate3=" + Db.Date(Monday), "txtFromdate4=" + Db.Date(Monday.AddDays(6)));
        Assert.Equal("1Mon=1;2Tue=0;3Wed=2;4Thu=0;5Fri=0;6Sat=0;7Sun=0", browser.Chart("devxBarChar_Weekly_DailyDeviation"));
    }

    [Fact]
    public void MonthlySearchCountsEachMonthOfTheYear()
    {
        Db.Reset();
        Db.Days("E1", Day0, "P800");
        // Day0 plus four months is July 2. E2's row a year earlier falls outside the selected year
        // and is not counted.
        Db.Days("E1", Day0.AddMonths(4), "P800");
        Db.Days("E2", Day0, "P800");
        Db.Days("E2", Day0.AddYears(-1), "P800");
        Browser browser = Browser.Open("Dashboard_Quavilor.aspx");
        browser.Post("btnMonthSearch", "chkboxDaily", "ddlStartYear=" + Day0.Year);
        Assert.Equal("Jan=0;Feb=0;Mar=2;Apr=0;May=0;Jun=0;Jul=1;Aug=0;Sep=0;Oct=0;Nov=0;Dec=0", browser.Chart("devxChart_Monthly"));
    }

    [Fact]
    public void EmployeeFilterAndNonSuperAdminSeeOnlyTheirEmployee()
    {
        Db.Reset();
        Db.Days("D1", Day0, "P800");
        Db.Days("A1", Day0, "A A A A A A A A");
        // The group added here is the second one, so a1 signs in outside the seeded admin's group.
        Db.Run("INSERT INTO UserGroups (UserGroupName) VALUES ('Employee'); UPDATE Employees SET UserName = 'a1', Password = 'pw', UserGroup_Id = 2 WHERE EmpCardNo = 'A1'");
        string[] range = { "txtFromdate1=" + Db.Date(Day0), "txtFromdate2=" + Db.Date(Day0.AddDays(9)) };

        Browser browser = Browser.Open("Dashboard_Quavilor.aspx");
        browser.Post("btnDailyDeviation", range.Append("txtEmployeeID_Daily=D1").ToArray());
        Assert.Equal("13 Hrs=1;7th Day=0;Weekly 60 Hrs=0;Quart. 75 OT Hrs=0;Contin. 8 Days=0", browser.Chart("devxChart_Daily"));

        Browser employee = Browser.Open("Dashboard_Quavilor.aspx", "a1", "pw");
        employee.Post("btnDailyDeviation", range);
        // a1 sees only its own employee, A1, with its 8th absent day. D1's daily deviation is not
        // counted.
        Assert.Equal("13 Hrs=0;7th Day=0;Weekly 60 Hrs=0;Quart. 75 OT Hrs=0;Contin. 8 Days=1", employee.Chart("devxChart_Daily"));
        employee.Post("btnDailyDeviation", range.Append("txtEmployeeID_Daily=D1").ToArray());
        Assert.Equal("13 Hrs=0;7th Day=0;Weekly 60 Hrs=0;Quart. 75 OT Hrs=0;Contin. 8 Days=0", employee.Chart("devxChart_Daily"));
    }

    [Fact]
    public void MalformedDateIsShownAsAnAlert()
    {
        Browser browser = Browser.Open("Dashboard_Quavilor.aspx");
        // Month 31 makes the parse throw a FormatException. The test expects the page to answer
        // 200, show the error in an alert and still render the chart.
        browser.Post("btnDailyDeviation", "txtFromdate1=31/31/2025");
        Assert.Equal(200, (int)browser.Response.StatusCode);
        Assert.Contains("alert(\"System.FormatException", browser.Html);
        Assert.Contains("id=\"devxChart_Daily\"", browser.Html);
    }
}
