/*
 * Puts localized text into the page's header labels on every load. It builds a resource manager
 * from the session's active language name and the App_GlobalResources assembly, then reads three
 * strings for the current thread culture.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using System.Globalization;

public partial class Transactions_TA_UI_Transactions_BonusLeaveList : Base.BasePage
{
    /// <summary>
    /// Set in Page_Load and read by LoadStrings, so it must be assigned before LoadStrings runs.
    /// </summary>
    ResourceManager rm;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string strLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        //get the local ResourceManager
        rm = new System.Resources.ResourceManager(strLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        //get the default culture
        CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        LoadStrings(ci);
    }

    private void LoadStrings(CultureInfo ci)
    {
        // Each key maps to one label.
        lbl_HeaderBonusLeave.Text = rm.GetString("Transaction_BonusLeave", ci);
        lbl_BonusLeaveAllocation.Text = rm.GetString("Transaction_BonusLeave_Title", ci);
        lbl_BonusLeaveApproval.Text = rm.GetString("Transaction_BonusLeave_Approval", ci);
    }
}
