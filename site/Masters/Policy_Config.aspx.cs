/*
 * Loads a single policy configuration row, shows its flags and values in checkboxes and text
 * boxes, and writes edited values back. Page_Load builds a resource manager from the session
 * language on every request. On the first request it also checks rights, sets the save button text
 * and calls BindPolicyDetails, which caches the fetched DataSet in ViewState under "PolicyConfig".
 * btn_save_Click validates each ticked option and converts "hh:mm" entries to minutes with
 * ConvertHoursMinsToMinutes. It then saves through objSMS and clears the ViewState entry so that
 * BindPolicyDetails fetches the saved data again.
 */
using System;
using System.Data;
using System.Configuration;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;

public partial class Masters_Policy_Config : Base.BasePage
{
    private SMSNotification objSMS = new SMSNotification();
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    private DataSet ds_Checkuser = new DataSet();
    private cls_Common objcommon = new cls_Common();
    private EmployeeEventData objEmployee = new EmployeeEventData();

    /// <summary>
    /// Rebuilt in Page_Load on every request, before LoadStrings reads it, so it always follows the
    /// session's current language.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;

    /// <summary>
    /// Read from the session at the end of each Page_Load; the click handler runs after Page_Load,
    /// so the save call gets the current user's id.
    /// </summary>
    private int empAutoID;


    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string activeLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name comes from the session language, and the resources are read from
        // the App_GlobalResources assembly.
        rm = new System.Resources.ResourceManager(activeLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        // Rights, button text and data are set only on the first request; on postbacks the
        // controls keep their values through view state.
        if (!IsPostBack)
        {
            objcommon.menu("Configuration", "307");
            // UserRights may redirect away, in which case the string and data loading below never
            // runs.
            UserRights();
            LoadStrings(ci);
            // The hidden field hands the session's IDateFormat value to the client side of the
            // page.
            hdnProcessDate.Value = Convert.ToString(Session["IDateFormat"]);

            BindPolicyDetails();
        }
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        empAutoID = Convert.ToInt32(Session["EmpAutoID"]);


    }

    private void LoadStrings(CultureInfo ci)
    {
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
    }
    private void UserRights()
    {

        // 307 is the same id passed to the menu call in Page_Load, so menu and rights refer to one
        // screen.
        ds_Checkuser = objCheckUser.checkRights(307, Convert.ToInt32(Session["userGroup_Id"]), "");

        // No rights row for the user's group means the user is sent away; Response.Redirect with a
        // single argument ends the current response.
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // Save is shown only when addPrv is non-null and equals 1; null or any other value
            // hides it.
            if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
            {
                btn_save.Visible = true;
            }
            else
            {
                btn_save.Visible = false;
            }
        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    /// <summary>
    /// Turns "h:mm" into total minutes, e.g. "02:30" gives 2 * 60 + 30 = 150. Text without a colon
    /// throws IndexOutOfRangeException, non-numeric parts throw FormatException, and parts outside
    /// the short range throw OverflowException. Anything after a second colon is ignored.
    /// </summary>
    public int ConvertHoursMinsToMinutes(string inHoursMins)
    {
        int minutes = 0;
        int hours = 0;
        int mins = 0;
        string[] hoursmins = inHoursMins.Split(':');
        hours = short.Parse(hoursmins[0]);
        mins = short.Parse(hoursmins[1]);
        minutes = (hours * 60) + mins;
        return minutes;
    }

    #region Methods
    private void BindPolicyDetails()
    {
        DataSet ds;
        // Convert.ToString yields "" both for a missing entry and for the "" stored after a save,
        // and either case triggers a fresh fetch. Otherwise the cached DataSet is reused.
        if (Convert.ToString(this.ViewState["PolicyConfig"]) == "")
        {
            ds = objSMS.GetPolicyConfigurationDetails();
            this.ViewState["PolicyConfig"] = ds;
        }
        else
        {
            ds = (DataSet)this.ViewState["PolicyConfig"];
        }
        // With no table or no row, the controls keep their current contents and no script is
        // registered.
        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            // The script calls the client function for sections 1 to 6 in order, each after its
            // checkbox has been set, whatever the checkbox state.
            string strScript = "";
            strScript += "<script language='javascript'>";

            // Flag columns are compared with "True", the text Convert.ToString gives for a boolean
            // true; DBNull or any other value leaves the box unchecked.
            if (Convert.ToString(ds.Tables[0].Rows[0]["Daily_Rrd"]) == "True")
            {
                chkboxDailyRqrd.Checked = true;
            }
            else
            {
                chkboxDailyRqrd.Checked = false;
            }
            strScript += "EnableDisableControls(1);";
            if (Convert.ToString(ds.Tables[0].Rows[0]["Day_Rqrd"]) == "True")
            {
                chkboxDayDeviation.Checked = true;
            }
            else
            {
                chkboxDayDeviation.Checked = false;
            }
            strScript += "EnableDisableControls(2);";
            if (Convert.ToString(ds.Tables[0].Rows[0]["Weekly_Rqrd"]) == "True")
            {
                chkboxWeeklyDeviation.Checked = true;
            }
            else
            {
                chkboxWeeklyDeviation.Checked = false;
            }
            strScript += "EnableDisableControls(3);";
            if (Convert.ToString(ds.Tables[0].Rows[0]["Quarterly_Rqrd"]) == "True")
            {
                chkboxQuarterlyDeviation.Checked = true;
            }
            else
            {
                chkboxQuarterlyDeviation.Checked = false;
            }
            strScript += "EnableDisableControls(4);";
            if (Convert.ToString(ds.Tables[0].Rows[0]["Cont_Absent"]) == "True")
            {
                chkboxContinuousAbsent.Checked = true;
            }
            else
            {
                chkboxContinuousAbsent.Checked = false;
            }
            strScript += "EnableDisableControls(5);";

            if (Convert.ToString(ds.Tables[0].Rows[0]["isRequired_NoPunch"]) == "True")
            {
                chkboxAftrShftStart_Hrs.Checked = true;
            }
            else
            {
                chkboxAftrShftStart_Hrs.Checked = false;
            }
            strScript += "EnableDisableControls(6);";
            strScript += "</script>";
            // After a save, BindPolicyDetails runs again in the same postback, so the section
            // script is also sent with that response.
            ClientScript.RegisterStartupScript(Page.GetType(), "SetCounts", strScript);
            // Each text box is overwritten only when its column is non-empty; a null or empty
            // column leaves whatever the box already shows.
            if (Convert.ToString(ds.Tables[0].Rows[0]["Daily_Hrs"]) != "")
            {
                txtDailyHrs.Text = Convert.ToString(ds.Tables[0].Rows[0]["Daily_Hrs"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["Day_Value"]) != "")
            {
                txtdayDeviation.Text = Convert.ToString(ds.Tables[0].Rows[0]["Day_Value"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["Weekly_Hrs"]) != "")
            {
                txtWeeklyDeviationHrs.Text = Convert.ToString(ds.Tables[0].Rows[0]["Weekly_Hrs"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["Quarterly_Hrs"]) != "")
            {
                txtQuarterDeviationHrs.Text = Convert.ToString(ds.Tables[0].Rows[0]["Quarterly_Hrs"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["Cont_Value"]) != "")
            {
                txtContinuousAbsentdays.Text = Convert.ToString(ds.Tables[0].Rows[0]["Cont_Value"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["ApproFolderPath"]) != "")
            {
                txtApprovedAttendance.Text = Convert.ToString(ds.Tables[0].Rows[0]["ApproFolderPath"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["EmpAPI1"]) != "")
            {
                txtboxEMPServer1.Text = Convert.ToString(ds.Tables[0].Rows[0]["EmpAPI1"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["EmpAPI2"]) != "")
            {
                txtboxEmpServer2.Text = Convert.ToString(ds.Tables[0].Rows[0]["EmpAPI2"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["EmpAPI3"]) != "")
            {
                txtboxEmpServer3.Text = Convert.ToString(ds.Tables[0].Rows[0]["EmpAPI3"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["BlockAPI"]) != "")
            {
                txtblockingUnblocking.Text = Convert.ToString(ds.Tables[0].Rows[0]["BlockAPI"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["LogDownloadAPI"]) != "")
            {
                txtlogDownloading.Text = Convert.ToString(ds.Tables[0].Rows[0]["LogDownloadAPI"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["userName"]) != "")
            {
                txtuserName.Text = Convert.ToString(ds.Tables[0].Rows[0]["userName"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["password"]) != "")
            {
                // The value attribute is written along with Text so the box stays filled if it
                // renders in password mode, where Text alone is not output.
                txtpwd.Text = Convert.ToString(ds.Tables[0].Rows[0]["password"]);
                txtpwd.Attributes["value"] = Convert.ToString(ds.Tables[0].Rows[0]["password"]);
                txtpwd.Attributes.Add("value", Convert.ToString(ds.Tables[0].Rows[0]["password"]));

            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["DataProcessDate"]) != "")
            {
                // The stored date is shown in the session's MDateFormat; the save path converts it
                // back with the same format string.
                DateTime date = Convert.ToDateTime(ds.Tables[0].Rows[0]["DataProcessDate"]);
                txtProcessDate.Text = date.ToString(Convert.ToString(Session["MDateFormat"]));

            }

            if (Convert.ToString(ds.Tables[0].Rows[0]["Daily_AftrShftStart_Hrs"]) != "")
            {
                txtAfterShiftStart.Text = Convert.ToString(ds.Tables[0].Rows[0]["Daily_AftrShftStart_Hrs"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["unBlockingHrs"]) != "")
            {
                txtunblockingHrs.Text = Convert.ToString(ds.Tables[0].Rows[0]["unBlockingHrs"]);
            }
        }


    }
    #endregion


    protected void btn_save_Click(object sender, EventArgs e)
    {
        string strScript = "";

        // Checks run in this order and stop at the first failure, so each click shows at most one
        // alert. Each check requires text only when its checkbox is ticked.
        if (chkboxDailyRqrd.Checked == true && txtDailyHrs.Text == "")
        {
            strScript += "<script language='javascript'>";
            strScript += "alert('Enter Daily Hours Value before saving');";
            strScript += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
            return;
        }
        if (chkboxDayDeviation.Checked == true && txtdayDeviation.Text == "")
        {
            strScript += "<script language='javascript'>";
            strScript += "alert('Enter Day Value before saving');";
            strScript += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
            return;
        }
        if (chkboxWeeklyDeviation.Checked == true && txtWeeklyDeviationHrs.Text == "")
        {
            // This case reports through the page's Message helper instead of a registered alert
            // script.
            Message("Enter Weekly Hours value before saving");
            return;
        }
        if (chkboxQuarterlyDeviation.Checked == true && txtQuarterDeviationHrs.Text == "")
        {
            strScript += "<script language='javascript'>";
            strScript += "alert('Enter Quarterly OT Hours value before saving');";
            strScript += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
            return;
        }

        if (chkboxContinuousAbsent.Checked == true)
        {
            if (txtContinuousAbsentdays.Text == "" || txtContinuousAbsentdays.Text == "")
            {
                strScript += "<script language='javascript'>";
                strScript += "alert('Enter continuously Absent Day value before saving');";
                strScript += "</script>";
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
                return;
            }
        }
        if (chkboxAftrShftStart_Hrs.Checked == true && txtAfterShiftStart.Text == "")
        {
            strScript += "<script language='javascript'>";
            strScript += "alert('Enter hours into block employee card after x hours from the shift start time field.');";
            strScript += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
            return;
        }


        // Directory.Exists looks at the web server's file system, not the browser's machine; an
        // empty path skips the check.
        if (txtApprovedAttendance.Text != "")
        {
            if (!Directory.Exists(txtApprovedAttendance.Text))
            {
                strScript += "<script language='javascript'>";
                strScript += "alert('Specified Folder is not available in the current System');";
                strScript += "</script>";
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
                return;
            }

        }


        try
        {
            int dailyMinutes = 0;

            int daily_Grace = 0;

            // Sixty minutes is used when the unblocking box is empty; a value such as "01:30"
            // replaces it with 90.
            int blockGrace = 60;
            string strMDate = Convert.ToString(Session["MDateFormat"]);
            // Unticked options pass "00:00", which converts to 0 minutes.
            dailyMinutes = ConvertHoursMinsToMinutes(chkboxDailyRqrd.Checked == true ? Convert.ToString(txtDailyHrs.Text) : "00:00");

            daily_Grace = ConvertHoursMinsToMinutes(chkboxAftrShftStart_Hrs.Checked == true ? Convert.ToString(txtAfterShiftStart.Text) : "00:00");

            if (Convert.ToString(txtunblockingHrs.Text) != "")
            {
                blockGrace =ConvertHoursMinsToMinutes(Convert.ToString(txtunblockingHrs.Text));
            }
                

            // The entered date is converted from the session's MDateFormat before it is saved.
            string strDate = objcommon.DateConvertion(strMDate, Convert.ToString(txtProcessDate.Text));
            // Each flag is sent as 1 or 0. Its numeric value is parsed with Convert.ToInt32 only
            // when the flag is ticked and is 0 otherwise. Non-numeric text throws, and the catch
            // below reports it. Text fields are passed as typed, even when empty.
            objSMS.InsertUpdatingPolicyConfigDetails(chkboxDailyRqrd.Checked == true ? 1 : 0, dailyMinutes,
                chkboxDayDeviation.Checked == true ? 1 : 0, chkboxDayDeviation.Checked == true ? Convert.ToInt32(txtdayDeviation.Text) : 0, chkboxWeeklyDeviation.Checked == true ? 1 : 0,
                chkboxWeeklyDeviation.Checked == true ? Convert.ToInt32(txtWeeklyDeviationHrs.Text) : 0, chkboxQuarterlyDeviation.Checked == true ? 1 : 0,
                chkboxQuarterlyDeviation.Checked == true ? Convert.ToInt32(txtQuarterDeviationHrs.Text) : 0, chkboxContinuousAbsent.Checked == true ? 1 : 0,
                chkboxContinuousAbsent.Checked == true ? Convert.ToInt32(txtContinuousAbsentdays.Text) : 0, empAutoID, Convert.ToString(txtApprovedAttendance.Text),
                Convert.ToString(txtboxEMPServer1.Text), Convert.ToString(txtboxEmpServer2.Text), Convert.ToString(txtboxEmpServer3.Text),
                Convert.ToString(txtblockingUnblocking.Text), Convert.ToString(txtlogDownloading.Text), Convert.ToString(txtuserName.Text), Convert.ToString(txtpwd.Text),
                strDate, chkboxAftrShftStart_Hrs.Checked == true ? 1 : 0,
                daily_Grace, blockGrace);
            // Clearing the cache makes BindPolicyDetails fetch the row just saved rather than
            // redisplay the earlier DataSet.
            this.ViewState["PolicyConfig"] = "";
            BindPolicyDetails();
            strScript += "<script language='javascript'>";
            strScript += "alert('Policy Configuration is saved successfully');";
            strScript += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
        }
        catch (Exception ex)
        {
            // Any failure, including a malformed "hh:mm" or integer entry, is shown through
            // Message with the full exception text, and the success alert is not sent.
            Message(ex.ToString());
        }
    }
}
