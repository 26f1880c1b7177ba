using System;
using System.Web;
using System.Web.UI;

namespace Base
{
    /// <summary>
    /// The page every screen derives from. A request with no signed-in user is sent to the
    /// sign-in page.
    /// </summary>
    public class BasePage : Page
    {
        protected virtual void Page_Load(object sender, EventArgs e)
        {
            if (Session["EmpAutoID"] == null)
            {
                Response.Redirect("~/index.aspx");
            }
        }

        /// <summary>Shows the text in a JavaScript alert.</summary>
        public void Message(string text)
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "Message", "alert(" + HttpUtility.JavaScriptStringEncode(text, true) + ");", true);
        }
    }
}
