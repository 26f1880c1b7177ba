/*
 * Checks the typed pair with CheckLogin. On a match it copies the user's ids, group and general
 * settings into the session, then moves on to the dashboard.
 */
using System;
using System.Data;
using System.Web.UI;

/// <summary>The sign-in page, where every page sends a visitor with no signed-in user.</summary>
public partial class index : Page
{
    Cls_CheckUser objCheckUser = new Cls_CheckUser();

    protected void btnLogin_Click(object sender, EventArgs e)
    {
        if (txtUserName.Text == "" || txtPassword.Text == "")
        {
            lblMessage.Text = "Enter the user name and the password.";
            return;
        }
        DataSet ds = objCheckUser.CheckLogin(txtUserName.Text, txtPassword.Text);
        // No row means a wrong pair. Because the query cross joins GeneralSettings, a right pair
        // also gives no row while that table is empty.
        if (ds.Tables[0].Rows.Count == 0)
        {
            lblMessage.Text = "The user name or the password is wrong.";
            return;
        }
        DataRow dr = ds.Tables[0].Rows[0];
        Session["Session_ActiveLanguage"] = Convert.ToString(dr["ActiveLanguage"]);
        Session["MDateFormat"] = Convert.ToString(dr["MDateFormat"]);
        Session["IDateFormat"] = Convert.ToString(dr["IDateFormat"]);
        // BasePage checks for this key. Once it is set, other pages stop sending the visitor back
        // here.
        Session["EmpAutoID"] = Convert.ToString(dr["EmpAutoID"]);
        Session["UserGroupName"] = Convert.ToString(dr["UserGroupName"]);
        Session["userGroup_Id"] = Convert.ToString(dr["UserGroup_Id"]);
        Session["WeekStartDay"] = Convert.ToString(dr["WeekStartDay"]);
        Session["WeekEndDay"] = Convert.ToString(dr["WeekEndDay"]);
        Response.Redirect("Dashboard_Quavilor.aspx");
    }
}
