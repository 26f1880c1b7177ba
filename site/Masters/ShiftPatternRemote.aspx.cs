/*
 * Answers a query-string request with plain text after checking each shift id in a '*'-separated
 * list against the next one. The last id is paired with the first, so "3*5*7" checks (3,5), (5,7)
 * and (7,3). Empty entries and "-Select" become 0. The first overlap found is reported by shift
 * name; otherwise the reply is "Success".
 */
using System;
using System.Data;
using DevExpress.Web;
using System.Data.SqlClient;
public partial class Masters_ShiftPatternRemote : Base.BasePage
{
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        ShiftPatternEventData objShiftPattern = new ShiftPatternEventData();

        string combinedShiftIds = "";
        // A missing shiftValue leaves an empty string, which splits into one empty entry, so a
        // single check with (0,0) still runs.
        if (Request.QueryString["shiftValue"] != null)
        {
            combinedShiftIds = Convert.ToString(Request.QueryString["shiftValue"]);
        }
        char[] splitCharacter ={ '*' };
        string[] shiftIds = combinedShiftIds.Split(splitCharacter);

        string shiftName="";
        string shiftName2 = "";
        int Shift_ID = 0;
        int Shift_ID2 = 0;
        DataSet ds_shiftOverLapping;
        for (int i = 0; i < shiftIds.Length; i++)
        {
            Shift_ID = 0;
            Shift_ID2 = 0;
            // The last entry wraps around to the first, closing the cycle; a single id is checked
            // against itself.
            if (i == shiftIds.Length - 1)
            {
                if (shiftIds[0] != "" && shiftIds[0] != "-Select")
                {
                    Shift_ID2 = Convert.ToInt32(shiftIds[0]);
                }
            }
            else
            {
                if (shiftIds[i + 1] != "" && shiftIds[i + 1] != "-Select")
                {
                    Shift_ID2 = Convert.ToInt32(shiftIds[i + 1]);
                }
            }
            if (shiftIds[i] != "" && shiftIds[i] != "-Select")
            {
                Shift_ID = Convert.ToInt32(shiftIds[i]);               
            }
            ds_shiftOverLapping = objShiftPattern.CheckShiftOverLapping(Shift_ID,Shift_ID2);

            // An overlap is reported only when a first row exists and its ShiftOverLapping is
            // non-null and non-zero; the loop stops at the first one.
            if (ds_shiftOverLapping != null && ds_shiftOverLapping.Tables.Count > 0 && ds_shiftOverLapping.Tables[0].Rows.Count > 0 && ds_shiftOverLapping.Tables[0].Rows[0]["ShiftOverLapping"] != DBNull.Value && Convert.ToInt32(ds_shiftOverLapping.Tables[0].Rows[0]["ShiftOverLapping"]) != 0)
            {
                // A null or empty shift name leaves the variable at its earlier value, which
                // starts as an empty string.
                if (ds_shiftOverLapping.Tables[0].Rows[0]["Shift1"] != DBNull.Value && Convert.ToString(ds_shiftOverLapping.Tables[0].Rows[0]["Shift1"]) != "")
                {
                    shiftName = Convert.ToString(ds_shiftOverLapping.Tables[0].Rows[0]["Shift1"]);
                }
                if (ds_shiftOverLapping.Tables[0].Rows[0]["Shift2"] != DBNull.Value && Convert.ToString(ds_shiftOverLapping.Tables[0].Rows[0]["Shift2"]) != "")
                {
                    shiftName2 = Convert.ToString(ds_shiftOverLapping.Tables[0].Rows[0]["Shift2"]);
                }
                // Clearing the buffer drops any page output so the caller receives only this
                // message.
                Response.Clear();
                Response.Write("Shift Overlapping for " + shiftName + " And " + shiftName2);
                Response.End();
                return;
            }
        }

        Response.Clear();
        Response.Write("Success");
        Response.End();
    }
}
