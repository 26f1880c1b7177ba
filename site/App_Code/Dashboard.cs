using System;
using System.Data;

/// <summary>The dashboard's data: labels from the policy row and the deviations of the attendance.</summary>
public class Dashboard
{
    // Table 0 of the charts: the deviations from @p4 to @p5 by kind.
    const string DeviationCounts = "SELECT k.Kind, count(d.AttDate) AS Deviations FROM DeviationKinds k"
        + " LEFT JOIN dashboard_deviations(@p0, @p1, @p2, @p3) d ON d.KindNo = k.KindNo AND d.AttDate BETWEEN @p4::date AND @p5::date"
        + " WHERE k.Rqrd AND substr(@p3, k.KindNo, 1) = '1' GROUP BY k.KindNo, k.Kind ORDER BY k.KindNo;";
    // Table 0 of the exports: one row a deviation from @p4 to @p5.
    const string DeviationRows = "SELECT EmpCardNo AS \"Card No\", EmpName AS \"Name\", to_char(AttDate, 'DD/MM/YYYY') AS \"Date\", Kind AS \"Deviation\","
        + " Figure AS \"Hours / Days\" FROM dashboard_deviations(@p0, @p1, @p2, @p3) WHERE AttDate BETWEEN @p4::date AND @p5::date"
        + " ORDER BY AttDate, EmpCardNo, KindNo;";
    const string BlockedRows = "SELECT EmpCardNo AS \"Card No\", EmpName AS \"Name\", CASE WHEN IsBlocked THEN 'Blocked' ELSE 'Active' END AS \"Status\""
        + " FROM scoped_employees(@p0, @p1, @p2) ORDER BY EmpCardNo;";
    // Table 1: the blocked and the active employees.
    const string BlockedCounts = "SELECT s.Status, count(e.EmpAutoID) AS Employees FROM (VALUES ('Blocked', true), ('Active', false)) s (Status, IsBlocked)"
        + " LEFT JOIN scoped_employees(@p0, @p1, @p2) e ON e.IsBlocked = s.IsBlocked GROUP BY s.Status, s.IsBlocked ORDER BY s.IsBlocked DESC;";
    // Table 2: the deviations on each of the seven days from @p6. Column 4 is 'd', the day's number
    // and its name, so that characters 1-4 label the day and sort in the week's order.
    const string WeekCounts = "SELECT count(d.AttDate) AS Deviations, w.Day AS AttDate, n AS DayNo, to_char(w.Day, 'Dy') AS DayName,"
        + " 'd' || n || to_char(w.Day, 'Dy') AS DayLabel FROM generate_series(1, 7) n CROSS JOIN LATERAL (SELECT @p6::date + n - 1 AS Day) w"
        + " LEFT JOIN dashboard_deviations(@p0, @p1, @p2, @p3) d ON d.AttDate = w.Day GROUP BY n, w.Day ORDER BY n;";
    // Table 3: the deviations in each month of the year @p7.
    const string MonthCounts = "SELECT to_char(make_date(@p7, m, 1), 'Mon') AS MonthName, count(d.AttDate) AS Deviations FROM generate_series(1, 12) m"
        + " LEFT JOIN dashboard_deviations(@p0, @p1, @p2, @p3) d ON extract(year FROM d.AttDate) = @p7 AND extract(month FROM d.AttDate) = m"
        + " GROUP BY m ORDER BY m;";
    // Table 4: today's expected deviations, by kind or one row each.
    const string ExpectedCounts = "SELECT k.Kind, count(x.EmpCardNo) AS Employees FROM DeviationKinds k"
        + " LEFT JOIN expected_deviations(@p0, @p1, @p2, @p3) x ON x.KindNo = k.KindNo"
        + " WHERE k.Rqrd AND k.KindNo IN (2, 5) AND substr(@p3, k.KindNo, 1) = '1' GROUP BY k.KindNo, k.Kind ORDER BY k.KindNo;";
    const string ExpectedRows = "SELECT EmpCardNo AS \"Card No\", EmpName AS \"Name\", Kind AS \"Deviation\", Days AS \"Days\""
        + " FROM expected_deviations(@p0, @p1, @p2, @p3) ORDER BY KindNo, EmpCardNo;";

    /// <summary>The policy's label row; no row when there is no policy.</summary>
    public DataSet GetDashboardLabelNames()
    {
        return DataAccess.GetDataSet("SELECT DailyLabel, DayLabel, ContAbsentLabel, WeekLabel, QuarterLabel, lblDailyHeader, lblTodayExpectedHeader,"
            + " lblActiveEmpHeader, lblQuarterlyHeader, lblWeeklyHeader, lblMonthlyHeader FROM PolicyLabels ORDER BY Policy_Id LIMIT 1");
    }

    /// <summary>
    /// Five tables: 0 the deviations of the flag's range (DD from-to, WD the seven days from
    /// fromdate, MD the year, QD the four-month band holding fromdate) by kind, or one row each
    /// when exporting (for BE the employees); 1 blocked and active; 2 the seven days from fromdate;
    /// 3 the months of selectedYear; 4 today's expected deviations, by kind or one row each. Dates
    /// are yyyy-MM-dd, an empty todate is today; each 1/0 keeps its kind in or out.
    /// </summary>
    public DataSet GetDashboardData_Quavilor(string flag, string fromdate, string todate, string empcardNo, string loginEmpId, string usergroupName,
        int daily, int present, int weekly, int quarterly, int absent, int isExport, int selectedYear)
    {
        DateTime weekFrom = Convert.ToDateTime(fromdate);
        DateTime from = weekFrom;
        DateTime to = todate == "" ? DateTime.Today : Convert.ToDateTime(todate);
        if (flag == "WD")
        {
            to = from.AddDays(6);
        }
        else if (flag == "MD")
        {
            from = new DateTime(selectedYear, 1, 1);
            to = from.AddYears(1).AddDays(-1);
        }
        else if (flag == "QD")
        {
            from = new DateTime(from.Year, (from.Month - 1) / 4 * 4 + 1, 1);
            to = from.AddMonths(4).AddDays(-1);
        }
        string kinds = "" + daily + present + weekly + quarterly + absent;
        string sql = (isExport == 1 ? (flag == "BE" ? BlockedRows : DeviationRows) : DeviationCounts)
            + BlockedCounts + WeekCounts + MonthCounts + (isExport == 1 ? ExpectedRows : ExpectedCounts);
        return DataAccess.GetDataSet(sql, empcardNo, Convert.ToInt32(loginEmpId), usergroupName, kinds, from, to, weekFrom, selectedYear);
    }
}
