using System;
using System.Data;

public class SMSNotification
{
    /// <summary>
    /// The policy row. Daily_Hrs, Daily_AftrShftStart_Hrs and unBlockingHrs, kept in minutes, come
    /// back as hh:mm. The stored password is not handed out: password comes back empty.
    /// </summary>
    public DataSet GetPolicyConfigurationDetails()
    {
        return DataAccess.GetDataSet("SELECT Daily_Rrd, to_char(make_interval(mins => Daily_Hrs), 'HH24:MI') AS Daily_Hrs, Day_Rqrd, Day_Value,"
            + " Weekly_Rqrd, Weekly_Hrs, Quarterly_Rqrd, Quarterly_Hrs, Cont_Absent, Cont_Value, ApproFolderPath, EmpAPI1, EmpAPI2, EmpAPI3,"
            + " BlockAPI, LogDownloadAPI, userName, '' AS password, DataProcessDate, isRequired_NoPunch,"
            + " to_char(make_interval(mins => Daily_AftrShftStart_Hrs), 'HH24:MI') AS Daily_AftrShftStart_Hrs,"
            + " to_char(make_interval(mins => unBlockingHrs), 'HH24:MI') AS unBlockingHrs FROM PolicyConfig ORDER BY Policy_Id LIMIT 1");
    }

    /// <summary>
    /// Updates the policy row, or inserts it when there is none. The 1/0 flags become booleans and
    /// an empty process date (yyyy-MM-dd) is stored as no date. An empty password keeps the stored
    /// one, which is not shown.
    /// </summary>
    public void InsertUpdatingPolicyConfigDetails(int dailyRqrd, int dailyMinutes, int dayRqrd, int dayValue, int weeklyRqrd, int weeklyHrs,
        int quarterlyRqrd, int quarterlyHrs, int contAbsent, int contValue, int empAutoID, string approFolderPath, string empAPI1,
        string empAPI2, string empAPI3, string blockAPI, string logDownloadAPI, string userName, string password, string dataProcessDate,
        int noPunchRqrd, int afterShiftStartMinutes, int unBlockingMinutes)
    {
        string columns = "(Daily_Rrd, Daily_Hrs, Day_Rqrd, Day_Value, Weekly_Rqrd, Weekly_Hrs, Quarterly_Rqrd, Quarterly_Hrs, Cont_Absent, Cont_Value,"
            + " ModifiedBy, ApproFolderPath, EmpAPI1, EmpAPI2, EmpAPI3, BlockAPI, LogDownloadAPI, userName, password, DataProcessDate,"
            + " isRequired_NoPunch, Daily_AftrShftStart_Hrs, unBlockingHrs, ModifiedDate)";
        string values = "(@p0 = 1, @p1, @p2 = 1, @p3, @p4 = 1, @p5, @p6 = 1, @p7, @p8 = 1, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17,"
            + " COALESCE(NULLIF(@p18, ''), (SELECT password FROM PolicyConfig ORDER BY Policy_Id LIMIT 1), ''),"
            + " NULLIF(@p19, '')::date, @p20 = 1, @p21, @p22, now())";
        DataAccess.GetDataSet("UPDATE PolicyConfig SET " + columns + " = " + values + ";"
            + " INSERT INTO PolicyConfig " + columns + " SELECT * FROM (VALUES " + values + ") v WHERE NOT EXISTS (SELECT 1 FROM PolicyConfig)",
            dailyRqrd, dailyMinutes, dayRqrd, dayValue, weeklyRqrd, weeklyHrs, quarterlyRqrd, quarterlyHrs, contAbsent, contValue, empAutoID,
            approFolderPath, empAPI1, empAPI2, empAPI3, blockAPI, logDownloadAPI, userName, password, dataProcessDate, noPunchRqrd,
            afterShiftStartMinutes, unBlockingMinutes);
    }
}
