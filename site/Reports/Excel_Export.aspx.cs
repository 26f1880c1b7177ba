/*
 * Sends the first table of the export set as an .xls download. The base sign-in check runs first.
 * A missing or empty export set leaves the page showing a message. Otherwise the page's own output
 * is thrown away and replaced by the table.
 */
using System;
using System.Data;
using System.Text;
using System.Web;

/// <summary>
/// Sends the first table of Session["Export_ExcelData"] as an Excel download: an HTML table
/// headed by the report name and its From and To dates.
/// </summary>
public partial class Reports_Excel_Export : Base.BasePage
{
    protected override void Page_Load(object sender, EventArgs e)
    {
        // This is the sign-in check. When no user is signed in, Response.Redirect ends the request
        // here and none of the lines below run.
        base.Page_Load(sender, e);
        DataSet ds = Session["Export_ExcelData"] as DataSet;
        if (ds == null || ds.Tables.Count == 0)
        {
            lblMessage.Text = "There is no record.";
            return;
        }
        string reportName = Convert.ToString(Request.QueryString["ReportName"]).Trim();
        DataTable dt = ds.Tables[0];
        StringBuilder html = new StringBuilder("<table border=\"1\">");
        // The colspan equals the column count, so both title rows span the full width of the
        // sheet.
        html.Append("<tr><th colspan=\"" + dt.Columns.Count + "\">" + HttpUtility.HtmlEncode(reportName) + "</th></tr>");
        html.Append("<tr><th colspan=\"" + dt.Columns.Count + "\">From " + HttpUtility.HtmlEncode(Request.QueryString["FrmDate"])
            + " To " + HttpUtility.HtmlEncode(Request.QueryString["toDate"]) + "</th></tr><tr>");
        foreach (DataColumn dc in dt.Columns)
        {
            html.Append("<th>" + HttpUtility.HtmlEncode(dc.ColumnName) + "</th>");
        }
        html.Append("</tr>");
        foreach (DataRow dr in dt.Rows)
        {
            html.Append("<tr>");
            foreach (object value in dr.ItemArray)
            {
                // Convert.ToString turns DBNull into an empty cell. Encoding keeps a value holding
                // < or & from breaking the table markup.
                html.Append("<td>" + HttpUtility.HtmlEncode(Convert.ToString(value)) + "</td>");
            }
            html.Append("</tr>");
        }
        html.Append("</table>");
        // Clear drops the page markup buffered so far, and End stops the page after the write, so
        // the download holds only the table.
        Response.Clear();
        Response.ContentType = "application/vnd.ms-excel";
        Response.AddHeader("Content-Disposition", "attachment; filename=\"" + reportName + ".xls\"");
        Response.Write(html.ToString());
        Response.End();
    }
}
