/*
 * Code-behind for a dashboard page that draws DevExpress bar charts of deviation data and sends
 * filtered rows to an Excel export page. Page_Load checks the session for the language, date
 * formats and a redirect URL. On first load it fills labels, default dates and the year list, then
 * calls BindChartControls with flag "A" to draw every chart. Each search button redraws one chart
 * through BindChartControls, which gets its data from getDashboardDatas and the Dashboard object.
 * Each export button calls getDashboardDatas with isExport set to 1, puts a copy of one table in
 * Session["Export_ExcelData"] and redirects to Reports/Excel_Export.aspx.
 */
#region "NameSpaces"
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Threading;
using DevExpress.Utils;
using DevExpress.XtraCharts;
#endregion
public partial class Dashboard_Quavilor : Base.BasePage
{
    /// <summary>
    /// Resource manager whose base name is the session's active language, loaded from the
    /// App_GlobalResources assembly on each Page_Load.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    string source_Language;
    cls_Common objCommon = new cls_Common();
    Dashboard objDash = new Dashboard();
    /// <summary>
    /// Holds the session's MDateFormat once Page_Load has run, and stays empty when that session
    /// value is missing or empty.
    /// </summary>
    string gstrDateFormat = "";
    protected override void Page_Load(object sender, EventArgs e)
    {
        #region "Multi Language"
        // Without an active language the page cannot build its resource manager.
        // Response.Redirect(string) ends the response, so nothing below runs for such a request.
        if (Session["Session_ActiveLanguage"] == null)
        {
            Response.Redirect("index.aspx");
        }
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        #endregion
        #region " Date Format "
        // Convert.ToString turns a missing session value into "", so both checks skip the
        // assignment when the format is not set. The control and field then keep their previous or
        // default values.
        if (Convert.ToString(Session["IDateFormat"]) != "")
        {
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
        }
        if (Convert.ToString(Session["MDateFormat"]) != "")
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        }
        #endregion
        #region "For SanctionPage URL"
        // This runs on every request, postbacks included, and before any binding, so a set
        // SanctionUrl sends the user away from the dashboard at once.
        if (Session["SanctionUrl"] != null)
        {
            Response.Redirect(Convert.ToString(Session["SanctionUrl"]));
        }
        #endregion
        // The setup below runs only on the first GET. On postbacks the controls keep their values
        // through view state, and the button handlers redraw only the charts they change.
        if (!IsPostBack)
        {
            CheckDemoVersion();
            ViewState["Board"] = "Bootstrap";
            if (Session["SessionDashboardType"] == null)
            {
                // Creates the key with an empty value so later reads of SessionDashboardType find
                // a string, not null. An existing value is left as it is.
                Session.Add("SessionDashboardType", "");
            }
            Session["isDashBoard"] = "No";
            objCommon.menu("Dashboard_Quavilor", "312");
            UserRights();
            BindLabelNames_BasedPolicy();
            // The ToShortDateString and Convert.ToDateTime round trip drops the time of day, using
            // the current culture both ways. At 15:30 on 10 March, txtFromdate1 becomes 9 March at
            // midnight and txtFromdate2 becomes 10 March, each written in MDateFormat.
            txtFromdate1.Text = Convert.ToDateTime(DateTime.Now.AddDays(-1).ToShortDateString()).ToString(Convert.ToString(Session["MDateFormat"]));
            txtFromdate2.Text = Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString(Convert.ToString(Session["MDateFormat"]));
            // Order matters here. The week range must fill txtFromdate3 and the year list must
            // fill ddlStartYear before the call below reads both, or it would get an empty date or
            // no selected item.
            BindWeekStartDate_WeeklyDeviation();
            BindYears_MonthlyDeviation();            
            // Sets all five deviation switches to 1 and isExport to 0, with the week start as the
            // from date, an empty to date and no employee filter. ddlStartYear still has its first
            // item, the current year, selected at this point.
            BindChartControls("A",Convert.ToString(txtFromdate3.Text), "", "", Convert.ToString(Session["EmpAutoID"]), Convert.ToString(Session["UserGroupName"]), 1, 1, 1, 1, 1, 0, Convert.ToInt32(ddlStartYear.SelectedItem.Value));            
        }
    }

    #region "User Methods"
    /// <summary>
    /// Reads the captions from the first row of the first table and uses built-in English defaults
    /// when there is no table or no row. A missing column in that row throws an exception, because
    /// there is no default per column.
    /// </summary>
    public void BindLabelNames_BasedPolicy()
    {
        DataSet ds = objDash.GetDashboardLabelNames();
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                lblDailyHeader.Text = Convert.ToString(ds.Tables[0].Rows[0]["lblDailyHeader"]);
                lblTodayExpectedHeader.Text = Convert.ToString(ds.Tables[0].Rows[0]["lblTodayExpectedHeader"]);
                lblActiveEmpHeader.Text = Convert.ToString(ds.Tables[0].Rows[0]["lblActiveEmpHeader"]);
                lblQuarterlyHeader.Text = Convert.ToString(ds.Tables[0].Rows[0]["lblQuarterlyHeader"]);
                lblWeeklyHeader.Text = Convert.ToString(ds.Tables[0].Rows[0]["lblWeeklyHeader"]);
                lblMonthlyHeader.Text = Convert.ToString(ds.Tables[0].Rows[0]["lblMonthlyHeader"]);                

                // One database value labels the matching checkbox in the daily, monthly and weekly
                // sections, so the three sections always show the same caption. The quarterly
                // checkbox exists only once.
                chkboxDaily.Text = chkboxMonth_Daily.Text = chkbox_Weekly_Daily.Text = Convert.ToString(ds.Tables[0].Rows[0]["DailyLabel"]);
                chkboxPresent.Text = chkboxMonth_Present.Text = chkbox_Weekly_Present.Text = Convert.ToString(ds.Tables[0].Rows[0]["DayLabel"]); 
                chkbox_Weekly_Absent.Text = chkboxMonth_Absent.Text = chkboxAbsent.Text = Convert.ToString(ds.Tables[0].Rows[0]["ContAbsentLabel"]);
                chkboxWeekly.Text = chkboxMonth_Weekly.Text = chkbox_Weekly_Weekly.Text = Convert.ToString(ds.Tables[0].Rows[0]["WeekLabel"]);
                chkboxQuarterly.Text = Convert.ToString(ds.Tables[0].Rows[0]["QuarterLabel"]);
            }
            else
            {
                BindDefaultLabelNames();
            }
        }
        else
        {
            BindDefaultLabelNames();
        }
    }
    /// <summary>
    /// Fallback captions that mirror the column set read in BindLabelNames_BasedPolicy. A new
    /// caption column needs a default here as well.
    /// </summary>
    private void BindDefaultLabelNames()
    {
        lblDailyHeader.Text = "Daily Deviated Log Status";
        lblTodayExpectedHeader.Text = "Today Expected Deviation";
        lblActiveEmpHeader.Text = "Blocked And Active Employees";
        lblQuarterlyHeader.Text = "Quarterly 75 Hrs OT Deviated Employees";
        lblWeeklyHeader.Text = "Weekly Deviated Log Status";
        lblMonthlyHeader.Text = "Monthly Deviated Log Status";
        chkboxDaily.Text = chkboxMonth_Daily.Text = chkbox_Weekly_Daily.Text = "13 Hrs";
        chkboxPresent.Text = chkboxMonth_Present.Text = chkbox_Weekly_Present.Text = "7th Day";
        chkbox_Weekly_Absent.Text = chkboxMonth_Absent.Text = chkboxAbsent.Text = "Contin. 8 Days";
        chkboxWeekly.Text = chkboxMonth_Weekly.Text = chkbox_Weekly_Weekly.Text = "Weekly 60 Hrs";
        chkboxQuarterly.Text = "Quart. 75 OT Hrs";
    }
    /// <summary>
    /// Warns only when at least one .lic file is in the LicenseFile folder. Directory.GetFiles
    /// throws if that folder does not exist.
    /// </summary>
    protected void CheckDemoVersion()
    {
        string[] strLicenceFileName = System.IO.Directory.GetFiles(Server.MapPath("LicenseFile"), "*.lic");
        int vCount = strLicenceFileName.Length;
        if (vCount > 0)
        {
            // Convert.ToInt32 returns 0 for a missing session value, so when sExpiryDays is not
            // set the code takes the "expired Today" branch.
            int ExpiryDays = Convert.ToInt32(Session["sExpiryDays"]);
            string ExpiryDate = Convert.ToString(Session["sExpiryDate"]);
            // The warning shows only for 0 to 5 days left. With ExpiryDays 3 the message says
            // "within 3 day(s)". A negative value or a value of 6 or more shows nothing.
            if (ExpiryDays <= 5 && ExpiryDays >= 0)
            {
                if (ExpiryDays == 0)
                {
                    this.Message("Your Software License will be expired Today, Please update license On / Before " + ExpiryDate);
                }
                else
                {
                    this.Message("Your Software License will be expired within " + Convert.ToString(ExpiryDays) + " day(s) , Please update license On / Before " + ExpiryDate);
                }
            }
        }
    }
    private void UserRights()
    {
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")
        {
        }
        else
        {
            if (Convert.ToString(Session["IndividualUsers"]) == "False")
            {
            }
            else
            {
            }
        }
    }
    /// <summary>
    /// Single gateway to the data layer for every chart and export. Both date strings arrive in the
    /// session's MDateFormat and are converted with objCommon.DateConvertion before the call, so
    /// callers pass the text boxes' contents unchanged.
    /// </summary>
    public DataSet getDashboardDatas(string flag, string fromdate, string todate, string empcardNo, string loginEmpId, string usergroupName, int daily, int present, int weekly, int quarterly, int absent, int isExport, int selectedYear)
    {
        string sdateformat = Convert.ToString(Session["MDateFormat"]);
        // A from date or to date of "" goes through the same conversion. The first-load call
        // passes "" as the to date.
        fromdate = objCommon.DateConvertion(sdateformat, fromdate);
        todate = objCommon.DateConvertion(sdateformat, todate);
        return objDash.GetDashboardData_Quavilor(flag, fromdate, todate, empcardNo, loginEmpId, usergroupName, daily, present, weekly, quarterly, absent,isExport,selectedYear);
    }
    /// <summary>
    /// Fills the charts of the flag's section from getDashboardDatas: "A" (first load) every
    /// section, "DD" daily, "BE" blocked and active, "WD" weekly, "MD" monthly.
    /// </summary>
    public void BindChartControls(string flag, string fromdate, string todate, string empcardNo, string loginEmpId, string usergroupName, int daily, int present, int weekly, int quarterly, int absent, int isExport, int selectedYear)
    {
        // One fetch supplies all sections. The result tables sit at fixed positions: 0 daily, 1
        // blocked and active, 2 weekly, 3 monthly and 4 expected. The returned DataSet must reach
        // the highest index the chosen flag reads, or the indexer throws.
        DataSet ds = getDashboardDatas(flag, fromdate, todate, empcardNo, loginEmpId, usergroupName, daily, present, weekly, quarterly, absent, isExport, selectedYear);
        // The checks are separate ifs, not else-ifs, so "A" passes through every branch. A
        // single-section flag touches only its own chart and leaves the others as they were.
        if (flag == "A" || flag == "DD")
        {
            BindChart(devxChart_Daily, ds.Tables[0]);
        }
        if (flag == "A" || flag == "BE")
        {
            BindChart(devxChart_BlockedActive, ds.Tables[1]);
        }
        if (flag == "A" || flag == "WD")
        {
            BindWeeklyDeviationChart(ds);
        }
        if (flag == "A" || flag == "MD")
        {
            BindChart(devxChart_Monthly, ds.Tables[3]);
        }
        if (flag == "A")
        {
            BindChart(devxChart_Expected, ds.Tables[4]);
        }
    }
    /// <summary>
    /// One bar a row: column 0 is the argument and column 1 the value.
    /// </summary>
    private void BindChart(DevExpress.Web.WebChartControl chart, DataTable dt)
    {
        // Clearing first keeps repeated searches from stacking a new series on top of the old one.
        chart.Series.Clear();
        DevExpress.XtraCharts.Series series = new DevExpress.XtraCharts.Series("Series1", ViewType.Bar);
        foreach (DataRow dr in dt.Rows)
        {
            // The argument is column 0 read as text and the value is column 1 left as it is. A
            // table with no rows gives an empty chart, not an error.
            series.Points.Add(new SeriesPoint(Convert.ToString(dr[0]), new object[] { dr[1] }));
        }
        chart.Series.Add(series);
    }
    public DataTable GetData()
    {
        DataTable dataTable = new DataTable();
        dataTable.Columns.AddRange(new DataColumn[2] { new DataColumn("Region", typeof(string)),
                                            new DataColumn("Sales", typeof(decimal)) });

        dataTable.Rows.Add("Asia", 5.289m);
        dataTable.Rows.Add("North America", 4.182m);
        dataTable.Rows.Add("Europe", 3.725m);
        dataTable.Rows.Add("Australia", 2.272m);
        dataTable.Rows.Add("South America", 2.117m);
        

        return dataTable;
    }
    #region "Weekly Deviation"
    /// <summary>
    /// Draws the weekly section from table 2 as seven bars, one for each of rows 0 to 6. The table
    /// must hold at least seven rows, or the row indexer throws.
    /// </summary>
    public void BindWeeklyDeviationChart(DataSet ds)
    {
        DataTable dt = ds.Tables[2];
        // All four weekly charts are cleared, but only devxBarChar_Weekly_DailyDeviation gets the
        // new series. The other three are left empty after each call.
        devxBarChar_Weekly_DailyDeviation.Series.Clear();
        devxBarChar_Weekly_Present.Series.Clear();
        devxBarChar_Weekly_Absent.Series.Clear();
        devxBarChar_Weekly_Weekly.Series.Clear();
        DevExpress.XtraCharts.Series series = new DevExpress.XtraCharts.Series("Series1", ViewType.Bar);
        series.DataSource = dt;

        ((BarSeriesView)series.View).BarWidth = 0.25;

        ((BarSeriesView)series.View).ColorEach = true;

        // A qualitative argument scale treats each bar label as a distinct category, and the
        // numerical value scale plots column 0 as a number.
        series.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Qualitative;
        series.ValueScaleType = DevExpress.XtraCharts.ScaleType.Numerical;      

         // Each bar's label is the four characters from index 1 of column 4, so a value "x1234y"
         // gives "1234". Column 4 must therefore hold at least five characters, or Substring
         // throws. The bar height is column 0 of the same row.
         series.Points.Add(new SeriesPoint(Convert.ToString(dt.Rows[0][4]).Substring(1,4), new object[] { dt.Rows[0][0] }));
         series.Points.Add(new SeriesPoint(Convert.ToString(dt.Rows[1][4]).Substring(1,4), new object[] { dt.Rows[1][0] }));
         series.Points.Add(new SeriesPoint(Convert.ToString(dt.Rows[2][4]).Substring(1,4), new object[] { dt.Rows[2][0] }));
         series.Points.Add(new SeriesPoint(Convert.ToString(dt.Rows[3][4]).Substring(1,4), new object[] { dt.Rows[3][0] }));
         series.Points.Add(new SeriesPoint(Convert.ToString(dt.Rows[4][4]).Substring(1,4), new object[] { dt.Rows[4][0] }));
         series.Points.Add(new SeriesPoint(Convert.ToString(dt.Rows[5][4]).Substring(1,4), new object[] { dt.Rows[5][0] }));
         series.Points.Add(new SeriesPoint(Convert.ToString(dt.Rows[6][4]).Substring(1,4), new object[] { dt.Rows[6][0] }));

        series.PointOptions.PointView = PointView.Argument;
        series.LabelsVisibility = DefaultBoolean.True;
        series.SeriesPointsSortingKey = SeriesPointKey.Argument;

        series.Label.Visible = true;
        series.Label.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;       
        // The "{V:0}" pattern prints each point's value with no decimal places.
        series.PointOptions.Pattern = "{V:0}";          

        // With ColorEach set, each bar has its own colour, and the legend is hidden on this one
        // chart.
        devxBarChar_Weekly_DailyDeviation.Legend.Visible = false;
        devxBarChar_Weekly_DailyDeviation.Series.Add(series);                      
        
    }

    /// <summary>
    /// Fills txtFromdate3 and txtFromdate4 with the current week's bounds, using the session's
    /// WeekStartDay and WeekEndDay codes, where "1" is Sunday and "7" is Saturday.
    /// </summary>
    private void BindWeekStartDate_WeeklyDeviation()
    {
        DateTime now = System.DateTime.Now;
        int FilterSelection = 1;
        if (FilterSelection == 1) // Week Trends
        {
            DateTime startOfWeek = now;
            DateTime endOfWeek = now;
            DateTime fromdt_WT, todt_WT;           
            // Walks back one day at a time until the start weekday is reached, at most six steps.
            // Today counts when it matches. Any code outside "1" to "7" leaves the start at the
            // current moment.
            switch (Convert.ToString(Session["WeekStartDay"]))
            {
                case "1":
                    while (startOfWeek.DayOfWeek != DayOfWeek.Sunday)
                        startOfWeek = startOfWeek.AddDays(-1);
                    break;
                case "2":
                    while (startOfWeek.DayOfWeek != DayOfWeek.Monday)
                        startOfWeek = startOfWeek.AddDays(-1);
                    break;
                case "3":
                    while (startOfWeek.DayOfWeek != DayOfWeek.Tuesday)
                        startOfWeek = startOfWeek.AddDays(-1);
                    break;
                case "4":
                    while (startOfWeek.DayOfWeek != DayOfWeek.Wednesday)
                        startOfWeek = startOfWeek.AddDays(-1);
                    break;
                case "5":
                    while (startOfWeek.DayOfWeek != DayOfWeek.Thursday)
                        startOfWeek = startOfWeek.AddDays(-1);
                    break;
                case "6":
                    while (startOfWeek.DayOfWeek != DayOfWeek.Friday)
                        startOfWeek = startOfWeek.AddDays(-1);
                    break;
                case "7":
                    while (startOfWeek.DayOfWeek != DayOfWeek.Saturday)
                        startOfWeek = startOfWeek.AddDays(-1);
                    break;
            }
            // The end search starts from the week start, not from today, so the end always falls
            // on or after the start. If both codes name the same day, the range is that single
            // day.
            fromdt_WT = startOfWeek;          
            endOfWeek = startOfWeek;

            // Walks forward to the end weekday. With start "2" and end "1" on a Wednesday, the
            // start goes back to Monday and the end moves six days to the following Sunday.
            switch (Convert.ToString(Session["WeekEndDay"]))
            {
                case "1":
                    while (endOfWeek.DayOfWeek != DayOfWeek.Sunday)
                        endOfWeek = endOfWeek.AddDays(1);
                    break;
                case "2":
                    while (endOfWeek.DayOfWeek != DayOfWeek.Monday)
                        endOfWeek = endOfWeek.AddDays(1);
                    break;
                case "3":
                    while (endOfWeek.DayOfWeek != DayOfWeek.Tuesday)
                        endOfWeek = endOfWeek.AddDays(1);
                    break;
                case "4":
                    while (endOfWeek.DayOfWeek != DayOfWeek.Wednesday)
                        endOfWeek = endOfWeek.AddDays(1);
                    break;
                case "5":
                    while (endOfWeek.DayOfWeek != DayOfWeek.Thursday)
                        endOfWeek = endOfWeek.AddDays(1);
                    break;
                case "6":
                    while (endOfWeek.DayOfWeek != DayOfWeek.Friday)
                        endOfWeek = endOfWeek.AddDays(1);
                    break;
                case "7":
                    while (endOfWeek.DayOfWeek != DayOfWeek.Saturday)
                        endOfWeek = endOfWeek.AddDays(1);
                    break;
            }
            todt_WT = endOfWeek;

            // Both dates keep the current time of day, because they come from DateTime.Now, but
            // only the part that MDateFormat prints reaches the text boxes.
            txtFromdate3.Text = fromdt_WT.ToString(Convert.ToString(Session["MDateFormat"]));
            txtFromdate4.Text = todt_WT.ToString(Convert.ToString(Session["MDateFormat"]));
        }
    }
    #endregion "Weekly Deviation"
    #region "Monthly Deviation"
    /// <summary>
    /// Fills ddlStartYear with the current year and the ten years before it, 11 entries in all,
    /// with the newest first.
    /// </summary>
    private void BindYears_MonthlyDeviation()
    {
        int i, first_year, current_year;

        current_year = DateTime.Now.Year;

        first_year = current_year - 10;  //10 years

        // The loop counts down, so the current year is the first item and is selected by default.
        for (i = current_year; i >= first_year; i--)
        {
            ddlStartYear.Items.Add(i.ToString());
        }
    }
    #endregion "Monthly Deviation"
    #endregion "User Methods"
    #region "Events"
    /// <summary>
    /// Redraws only the daily chart for the dates in txtFromdate1 and txtFromdate2, with the
    /// optional employee filter and the five main-section checkboxes.
    /// </summary>
    protected void btnDailyDeviation_Click(object sender, EventArgs e)
    {
        try
        {
            // Each checkbox becomes 1 when checked and 0 otherwise. isExport is 0 for a chart
            // refresh.
            BindChartControls("DD", Convert.ToString(txtFromdate1.Text),Convert.ToString(txtFromdate2.Text), Convert.ToString(txtEmployeeID_Daily.Text), Convert.ToString(Session["EmpAutoID"]), Convert.ToString(Session["UserGroupName"]), chkboxDaily.Checked ? 1 : 0, chkboxPresent.Checked ? 1 : 0, chkboxWeekly.Checked ? 1 : 0, chkboxQuarterly.Checked ? 1 : 0, chkboxAbsent.Checked ? 1 : 0,0, Convert.ToInt32(ddlStartYear.SelectedItem.Value));                      
        }
        catch (Exception ex)
        {
            // JavaScriptStringEncode with true escapes the exception text and adds the surrounding
            // double quotes, so it forms one JavaScript string literal for alert.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "alert", "alert(" + HttpUtility.JavaScriptStringEncode(ex.ToString(), true) + ");", true);            
        }
    }
    /// <summary>
    /// Uses the same inputs as the daily search but sets isExport to 1 and exports table 0 rather
    /// than drawing it.
    /// </summary>
    protected void btnDailyDeviationExport_Click(object sender, EventArgs e)
    {
        try
        {
            DataSet ds = getDashboardDatas("DD", Convert.ToString(txtFromdate1.Text), Convert.ToString(txtFromdate2.Text), Convert.ToString(txtEmployeeID_Daily.Text), Convert.ToString(Session["EmpAutoID"]), Convert.ToString(Session["UserGroupName"]), chkboxDaily.Checked ? 1 : 0, chkboxPresent.Checked ? 1 : 0, chkboxWeekly.Checked ? 1 : 0, chkboxQuarterly.Checked ? 1 : 0, chkboxAbsent.Checked ? 1 : 0, 1, Convert.ToInt32(ddlStartYear.SelectedItem.Value));
            if (ds.Tables.Count > 0)
            {
                DataTable mydatatable = ds.Tables[0];
                if (mydatatable.Rows.Count > 0)
                {
                    DataSet myData = new DataSet();
                    // A DataTable can belong to only one DataSet, so the table is copied before it
                    // is added to the new set.
                    myData.Tables.Add(mydatatable.Copy());
                    // The export page reads the rows from this session key. The dates in the query
                    // string only go along with them.
                    Session["Export_ExcelData"] = myData;
                    Response.Redirect("Reports/Excel_Export.aspx?ReportName=Daily Deviation&FrmDate=" + Convert.ToString(txtFromdate1.Text) + "&toDate=" + Convert.ToString(txtFromdate2.Text));
                }
                else
                {
                    string myStringVariable = "alert('There is no record.');";
                    // No redirect happens when the result is empty. The user gets an alert and
                    // stays on the dashboard.
                    ScriptManager.RegisterClientScriptBlock((sender as Control), this.GetType(), "alert", myStringVariable, true);
                    return;
                }
            }
            else
            {
                string myStringVariable = "alert('There is no record.');";
                ScriptManager.RegisterClientScriptBlock((sender as Control), this.GetType(), "alert", myStringVariable, true);
                return;
            }
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "alert", "alert(" + HttpUtility.JavaScriptStringEncode(ex.ToString(), true) + ");", true);            
        }
    }    
    /// <summary>
    /// The blocked and active search passes txtFromdate2 as both the from date and the to date, so
    /// it covers one day.
    /// </summary>
    protected void btnBlockedsearch_Click(object sender, EventArgs e)
    {
        try
        {
            BindChartControls("BE", Convert.ToString(txtFromdate2.Text),Convert.ToString(txtFromdate2.Text), Convert.ToString(txtEmployeeID_Blocked.Text), Convert.ToString(Session["EmpAutoID"]), Convert.ToString(Session["UserGroupName"]), chkboxDaily.Checked ? 1 : 0, chkboxPresent.Checked ? 1 : 0, chkboxWeekly.Checked ? 1 : 0, chkboxQuarterly.Checked ? 1 : 0, chkboxAbsent.Checked ? 1 : 0, 0, Convert.ToInt32(ddlStartYear.SelectedItem.Value));                      
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "alert", "alert(" + HttpUtility.JavaScriptStringEncode(ex.ToString(), true) + ");", true);            
        }
    }
    protected void btnBlockedExport_Click(object sender, EventArgs e)
    {
        try
        {
            DataSet ds = getDashboardDatas("BE", Convert.ToString(txtFromdate2.Text), Convert.ToString(txtFromdate2.Text), Convert.ToString(txtEmployeeID_Blocked.Text), Convert.ToString(Session["EmpAutoID"]), Convert.ToString(Session["UserGroupName"]), chkboxDaily.Checked ? 1 : 0, chkboxPresent.Checked ? 1 : 0, chkboxWeekly.Checked ? 1 : 0, chkboxQuarterly.Checked ? 1 : 0, chkboxAbsent.Checked ? 1 : 0, 1, Convert.ToInt32(ddlStartYear.SelectedItem.Value));
            if (ds.Tables.Count > 0)
            {
                DataTable mydatatable = ds.Tables[0];
                if (mydatatable.Rows.Count > 0)
                {
                    DataSet myData = new DataSet();
                    myData.Tables.Add(mydatatable.Copy());
                    Session["Export_ExcelData"] = myData;
                    // %26 is the URL-encoded "&", so the ampersand stays inside ReportName and
                    // does not start a new query parameter.
                    Response.Redirect("Reports/Excel_Export.aspx?ReportName=Today Blocked %26 Active Employees &FrmDate=" + Convert.ToString(txtFromdate2.Text) + "&toDate=" + Convert.ToString(txtFromdate2.Text));

                }
                else
                {
                    string myStringVariable = "alert('There is no record.');";
                    ScriptManager.RegisterClientScriptBlock((sender as Control), this.GetType(), "alert", myStringVariable, true);
                    return;
                }
            }
            else
            {
                string myStringVariable = "alert('There is no record.');";
                ScriptManager.RegisterClientScriptBlock((sender as Control), this.GetType(), "alert", myStringVariable, true);
                return;
            }
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "alert", "alert(" + HttpUtility.JavaScriptStringEncode(ex.ToString(), true) + ");", true);            
        }
    }
    /// <summary>
    /// The weekly search reads the week range from txtFromdate3 and txtFromdate4 and its own weekly
    /// checkboxes. The quarterly switch comes from the shared chkboxQuarterly.
    /// </summary>
    protected void btnWeekSearch_Click(object sender, EventArgs e)
    {
        try
        {
            BindChartControls("WD", Convert.ToString(txtFromdate3.Text), Convert.ToString(txtFromdate4.Text), Convert.ToString(txtEmployeeID_Weekly.Text), Convert.ToString(Session["EmpAutoID"]), Convert.ToString(Session["UserGroupName"]), chkbox_Weekly_Daily.Checked ? 1 : 0, chkbox_Weekly_Present.Checked ? 1 : 0, chkbox_Weekly_Weekly.Checked ? 1 : 0, chkboxQuarterly.Checked ? 1 : 0, chkbox_Weekly_Absent.Checked ? 1 : 0, 0, Convert.ToInt32(ddlStartYear.SelectedItem.Value));                      
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "alert", "alert(" + HttpUtility.JavaScriptStringEncode(ex.ToString(), true) + ");", true);            
        }
    }
    /// <summary>
    /// Exports table 0 of the "WD" result over the same week range and switches as the weekly
    /// search.
    /// </summary>
    protected void btnWeekExport_Click(object sender, EventArgs e)
    {
        try
        {
            DataSet ds = getDashboardDatas("WD", Convert.ToString(txtFromdate3.Text), Convert.ToString(txtFromdate4.Text), Convert.ToString(txtEmployeeID_Weekly.Text), Convert.ToString(Session["EmpAutoID"]), Convert.ToString(Session["UserGroupName"]), chkbox_Weekly_Daily.Checked ? 1 : 0, chkbox_Weekly_Present.Checked ? 1 : 0, chkbox_Weekly_Weekly.Checked ? 1 : 0, chkboxQuarterly.Checked ? 1 : 0, chkbox_Weekly_Absent.Checked ? 1 : 0, 1, Convert.ToInt32(ddlStartYear.SelectedItem.Value));
            if (ds.Tables.Count > 0)
            {
                DataTable mydatatable = ds.Tables[0];
                if (mydatatable.Rows.Count > 0)
                {
                    DataSet myData = new DataSet();
                    myData.Tables.Add(mydatatable.Copy());
                    Session["Export_ExcelData"] = myData;
                    Response.Redirect("Reports/Excel_Export.aspx?ReportName=Weekly Deviated&FrmDate=" + Convert.ToString(txtFromdate3.Text) + "&toDate=" + Convert.ToString(txtFromdate4.Text));
                }
                else
                {
                    string myStringVariable = "alert('There is no record.');";
                    ScriptManager.RegisterClientScriptBlock((sender as Control), this.GetType(), "alert", myStringVariable, true);
                    return;
                }
            }
            else
            {
                string myStringVariable = "alert('There is no record.');";
                ScriptManager.RegisterClientScriptBlock((sender as Control), this.GetType(), "alert", myStringVariable, true);
                return;
            }
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "alert", "alert(" + HttpUtility.JavaScriptStringEncode(ex.ToString(), true) + ");", true);           
        }
    }
    /// <summary>
    /// The monthly search passes txtFromdate2 as both dates and the monthly checkboxes. The chosen
    /// year goes to the data layer through ddlStartYear.
    /// </summary>
    protected void btnMonthSearch_Click(object sender, EventArgs e)
    {
        try
        {
            BindChartControls("MD", Convert.ToString(txtFromdate2.Text),Convert.ToString(txtFromdate2.Text), Convert.ToString(txtEmployeeID_Monthly.Text), Convert.ToString(Session["EmpAutoID"]), Convert.ToString(Session["UserGroupName"]), chkboxMonth_Daily.Checked ? 1 : 0, chkboxMonth_Present.Checked ? 1 : 0, chkboxMonth_Weekly.Checked ? 1 : 0, chkboxQuarterly.Checked ? 1 : 0, chkboxMonth_Absent.Checked ? 1 : 0, 0, Convert.ToInt32(ddlStartYear.SelectedItem.Value));                      
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "alert", "alert(" + HttpUtility.JavaScriptStringEncode(ex.ToString(), true) + ");", true);
        }
    }
    /// <summary>
    /// The monthly export passes txtFromdate1 as both dates and exports table 0 of the "MD" result.
    /// Any exception here reaches the page instead of showing as an alert.
    /// </summary>
    protected void btnMonthExport_Click(object sender, EventArgs e)
    {
        try
        {
            DataSet ds = getDashboardDatas("MD", Convert.ToString(txtFromdate1.Text), Convert.ToString(txtFromdate1.Text), Convert.ToString(txtEmployeeID_Monthly.Text), Convert.ToString(Session["EmpAutoID"]), Convert.ToString(Session["UserGroupName"]), chkboxMonth_Daily.Checked ? 1 : 0, chkboxMonth_Present.Checked ? 1 : 0, chkboxMonth_Weekly.Checked ? 1 : 0, chkboxQuarterly.Checked ? 1 : 0, chkboxMonth_Absent.Checked ? 1 : 0, 1, Convert.ToInt32(ddlStartYear.SelectedItem.Value));
            if (ds.Tables.Count > 0)
            {
                DataTable mydatatable = ds.Tables[0];
                if (mydatatable.Rows.Count > 0)
                {
                    DataSet myData = new DataSet();
                    myData.Tables.Add(mydatatable.Copy());
                    Session["Export_ExcelData"] = myData;
                    Response.Redirect("Reports/Excel_Export.aspx?ReportName=Monthly Deviated&FrmDate=" + Convert.ToString(txtFromdate1.Text) + "&toDate=" + Convert.ToString(txtFromdate1.Text));
                }
                else
                {
                    string myStringVariable = "alert('There is no record.');";
                    ScriptManager.RegisterClientScriptBlock((sender as Control), this.GetType(), "alert", myStringVariable, true);
                    return;                    
                }
            }
            else
            {
                string myStringVariable = "alert('There is no record.');";
                ScriptManager.RegisterClientScriptBlock((sender as Control), this.GetType(), "alert", myStringVariable, true);
                return;
            }

        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    /// <summary>
    /// Works out a period start for the export page's query string. The year is split into three
    /// four-month blocks that begin in January, May and September.
    /// </summary>
    protected void btnQuarterExport_Click(object sender, EventArgs e)
    {
        try
        {
            DataSet ds;
            string FromDateQ = "";
            string ToDateQ = "";
            DateTime dt = DateTime.Now;           

            // AddDays(-Day + 1) moves to the first of the current month, and AddMonths then steps
            // back to the block's first month. On 14 June this gives 1 June, then 1 May.
            if (dt.Month == 1 || dt.Month == 2 || dt.Month == 3 || dt.Month == 4)
            {
                FromDateQ = Convert.ToDateTime(DateTime.Now.AddDays(-DateTime.Now.Day + 1).AddMonths(-(dt.Month - 1)).ToShortDateString()).ToString(Convert.ToString(Session["MDateFormat"]));
            }
            else if (dt.Month == 5 || dt.Month == 6 || dt.Month == 7 || dt.Month == 8)
            {
                FromDateQ = Convert.ToDateTime(DateTime.Now.AddDays(-DateTime.Now.Day + 1).AddMonths(-(dt.Month - 5)).ToShortDateString()).ToString(Convert.ToString(Session["MDateFormat"]));
            }
            else if (dt.Month == 9 || dt.Month == 10 || dt.Month == 11 || dt.Month == 12)
            {
                FromDateQ = Convert.ToDateTime(DateTime.Now.AddDays(-DateTime.Now.Day + 1).AddMonths(-(dt.Month - 9)).ToShortDateString()).ToString(Convert.ToString(Session["MDateFormat"]));
            }

            // The period end is today, in MDateFormat.
            ToDateQ = dt.ToString(Convert.ToString(Session["MDateFormat"]));

            // The data request gets txtFromdate1 for both dates and no employee filter. FromDateQ
            // and ToDateQ appear only in the redirect URL below.
            ds = getDashboardDatas("QD", Convert.ToString(txtFromdate1.Text), Convert.ToString(txtFromdate1.Text),"", Convert.ToString(Session["EmpAutoID"]), Convert.ToString(Session["UserGroupName"]), chkboxDaily.Checked ? 1 : 0, chkboxPresent.Checked ? 1 : 0, chkboxWeekly.Checked ? 1 : 0, chkboxQuarterly.Checked ? 1 : 0, chkboxAbsent.Checked ? 1 : 0, 1, Convert.ToInt32(ddlStartYear.SelectedItem.Value));
            if (ds.Tables.Count > 0)
            {
                DataTable mydatatable = ds.Tables[0];
                if (mydatatable.Rows.Count > 0)
                {
                    DataSet myData = new DataSet();
                    myData.Tables.Add(mydatatable.Copy());
                    Session["Export_ExcelData"] = myData;
                    Response.Redirect("Reports/Excel_Export.aspx?ReportName=Quarterly Deviated&FrmDate=" + FromDateQ + "&toDate=" + ToDateQ);
                }
                else
                {
                    string myStringVariable = "alert('There is no record.');";
                    ScriptManager.RegisterClientScriptBlock((sender as Control), this.GetType(), "alert", myStringVariable, true);
                    return;                    
                }
            }
            else
            {
                string myStringVariable = "alert('There is no record.');";
                ScriptManager.RegisterClientScriptBlock((sender as Control), this.GetType(), "alert", myStringVariable, true);
                return;                                
            }
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "alert", "alert(" + HttpUtility.JavaScriptStringEncode(ex.ToString(), true) + ");", true);
        }
    }
    /// <summary>
    /// Exports the expected-deviation rows for txtFromdate1, with no employee filter.
    /// </summary>
    protected void btnExpectedExport_Click(object sender, EventArgs e)
    {
        try
        {            
            DataSet ds = getDashboardDatas("ED", Convert.ToString(txtFromdate1.Text), Convert.ToString(txtFromdate1.Text), "", Convert.ToString(Session["EmpAutoID"]), Convert.ToString(Session["UserGroupName"]), chkboxDaily.Checked ? 1 : 0, chkboxPresent.Checked ? 1 : 0, chkboxWeekly.Checked ? 1 : 0, chkboxQuarterly.Checked ? 1 : 0, chkboxAbsent.Checked ? 1 : 0, 1, Convert.ToInt32(ddlStartYear.SelectedItem.Value));
            if (ds.Tables.Count > 0)
            {
                // Reads table 4, the same position BindChartControls uses for devxChart_Expected.
                // The dataset needs at least five tables here, because the check above only
                // ensures that one exists.
                DataTable mydatatable = ds.Tables[4];
                if (mydatatable.Rows.Count > 0)
                {
                    DataSet myData = new DataSet();
                    myData.Tables.Add(mydatatable.Copy());
                    Session["Export_ExcelData"] = myData;
                    Response.Redirect("Reports/Excel_Export.aspx?ReportName=Expected Deviated&FrmDate=" + Convert.ToString(txtFromdate1.Text) + "&toDate=" + Convert.ToString(txtFromdate1.Text));
                }
                else
                {
                    string myStringVariable = "alert('There is no record.');";
                    ScriptManager.RegisterClientScriptBlock((sender as Control), this.GetType(), "alert", myStringVariable, true);
                    return;                    
                }
            }
            else
            {
                string myStringVariable = "alert('There is no record.');";
                ScriptManager.RegisterClientScriptBlock((sender as Control), this.GetType(), "alert", myStringVariable, true);
                return;                              
            }
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "alert", "alert(" + HttpUtility.JavaScriptStringEncode(ex.ToString(), true) + ");", true);            
        }
    }
    #endregion
    protected void devxBarChar_Weekly_DailyDeviation_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
    {

    }
    protected void devxChart_Expected_CustomDrawSeries(object sender, CustomDrawSeriesEventArgs e)
    {

    }   
}
