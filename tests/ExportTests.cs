/*
 * Drives each dashboard export button end to end: a test reseeds the database, posts one button
 * with its date fields, follows the redirect to the Excel export page, and checks the content
 * type, file name, heading, date range and trailing rows. The expected rows come from Row, which
 * mirrors the export table's cell layout, and from a switch on the button name.
 */
using Xunit;

public class ExportTests
{
    /// <summary>
    /// A fixed day in the previous calendar year, so every day seeded from it lies in the past and
    /// its year can be posted as ddlStartYear.
    /// </summary>
    static readonly DateTime Day0 = new DateTime(DateTime.Today.Year - 1, 3, 3);

    /// <summary>
    /// Builds one expected export row: the card, the name expected for that card, the date through
    /// Db.Date so it matches the page's format, then the deviation kind and figure.
    /// </summary>
    static string Row(string card, DateTime date, string kind, string figure) =>
        $"<tr><td>{card}</td><td>Emp {card}</td><td>{Db.Date(date)}</td><td>{kind}</td><td>{figure}</td></tr>";

    [Theory]
    [InlineData("btnDailyDeviationExport")]
    [InlineData("btnBlockedExport")]
    [InlineData("btnWeekExport")]
    [InlineData("btnMonthExport")]
    [InlineData("btnQuarterExport")]
    [InlineData("btnExpectedExport")]
    public void ExportSendsTheRowsOfItsSection(string button)
    {
        Db.Reset();
        Db.Days("E1", Day0, "P800");
        Db.Days("E2", Day0.AddDays(1), "P900");
        Db.Days("E3", Day0, "A A A A A A A A");
        Db.Days("E4", DateTime.Today.AddDays(-7), "A A A A A A A");
        Db.Days("E5", new DateTime(Day0.Year, 5, 1), "P800");
        // Only E2 is blocked, so the blocked export lists it as Blocked and every other employee,
        // including the seeded Administrator, as Active.
        Db.Run("UPDATE Employees SET IsBlocked = true WHERE EmpCardNo = 'E2'");
        Browser browser = Browser.Open("Dashboard_Quavilor.aspx");
        // For the monthly export the daily panel's absent box is cleared: it takes its own.
        browser.Post(button, "txtFromdate1=" + Db.Date(Day0), "txtFromdate2=" + Db.Date(Day0.AddDays(1)),
            "txtFromdate3=" + Db.Date(Day0.AddDays(-1)), "txtFromdate4=" + Db.Date(Day0.AddDays(5)), "ddlStartYear=" + Day0.Year,
            button == "btnMonthExport" ? "chkboxAbsent" : "chkboxAbsent=on");

        string e1 = Row("E1", Day0, "13 Hrs", "13.33"), e2 = Row("E2", Day0.AddDays(1), "13 Hrs", "15.00"), e3 = Row("E3", Day0.AddDays(7), "Contin. 8 Days", "8");
        string e5 = Row("E5", new DateTime(Day0.Year, 5, 1), "13 Hrs", "13.33");
        DateTime today = DateTime.Today;
        // For each button this gives the report title, the From and To dates the page prints, and
        // the rows in order. The quarter start month uses integer division, (month - 1) / 4 * 4 +
        // 1, so in June it is 5 / 4 = 1, times 4 plus 1, which gives month 5.
        var (report, from, to, rows) = button switch
        {
            "btnDailyDeviationExport" => ("Daily Deviation", Day0, Day0.AddDays(1), new[] { e1, e2 }),
            "btnBlockedExport" => ("Today Blocked & Active Employees", Day0.AddDays(1), Day0.AddDays(1), new[] {
                "<tr><td>0001</td><td>Administrator</td><td>Active</td></tr>", "<tr><td>E1</td><td>Emp E1</td><td>Active</td></tr>",
                "<tr><td>E2</td><td>Emp E2</td><td>Blocked</td></tr>", "<tr><td>E3</td><td>Emp E3</td><td>Active</td></tr>",
                "<tr><td>E4</td><td>Emp E4</td><td>Active</td></tr>", "<tr><td>E5</td><td>Emp E5</td><td>Active</td></tr>" }),
            "btnWeekExport" => ("Weekly Deviated", Day0.AddDays(-1), Day0.AddDays(5), new[] { e1, e2 }),
            "btnMonthExport" => ("Monthly Deviated", Day0, Day0, new[] { e1, e2, e3, e5 }),
            "btnQuarterExport" => ("Quarterly Deviated", new DateTime(today.Year, (today.Month - 1) / 4 * 4 + 1, 1), today, new[] { e1, e2, e3 }),
            _ => ("Expected Deviated", Day0, Day0, new[] { "<tr><td>E4</td><td>Emp E4</td><td>Contin. 8 Days</td><td>7</td></tr>" }),
        };
        Assert.StartsWith("/Reports/Excel_Export.aspx?ReportName=", browser.Location);
        browser.Get(browser.Location);
        Assert.Equal("application/vnd.ms-excel", browser.Response.Content.Headers.ContentType.MediaType);
        Assert.Contains("filename=\"" + report + ".xls\"", browser.Response.Content.Headers.ContentDisposition.ToString());
        // The heading cell is HTML-encoded, so the blocked report's "&" appears as "&amp;".
        Assert.Contains(">" + report.Replace("&", "&amp;") + "</th>", browser.Html);
        Assert.Contains("From " + Db.Date(from) + " To " + Db.Date(to), browser.Html);
        // EndsWith pins the data rows as the last content after the header row, in exactly this
        // order.
        Assert.EndsWith("</tr>" + string.Concat(rows) + "</table>", browser.Html);
    }

    [Fact]
    public void ExportWithoutRowsAlertsNoRecord()
    {
        Db.Reset();
        Browser browser = Browser.Open("Dashboard_Quavilor.aspx");
        // Nothing is seeded after the reset, so the daily export finds no rows and answers with an
        // alert page instead of a redirect.
        browser.Post("btnDailyDeviationExport");
        Assert.Equal(200, (int)browser.Response.StatusCode);
        Assert.Contains("alert('There is no record.');", browser.Html);
    }
}
