using System;
using System.Data;

public class Cls_CheckUser
{
    /// <summary>
    /// The user with this user name and password, with his group and the general settings; no row
    /// for a wrong pair.
    /// </summary>
    public DataSet CheckLogin(string userName, string password)
    {
        return DataAccess.GetDataSet("SELECT e.EmpAutoID, g.UserGroup_Id, g.UserGroupName, s.MDateFormat, s.IDateFormat, s.WeekStartDay, s.WeekEndDay, s.ActiveLanguage"
            + " FROM Employees e JOIN UserGroups g ON g.UserGroup_Id = e.UserGroup_Id CROSS JOIN GeneralSettings s"
            + " WHERE e.UserName = @p0 AND e.Password = @p1", userName, password);
    }

    /// <summary>The rights row of the group for the menu, with addPrv; no row when it has none.</summary>
    public DataSet checkRights(int menuId, int userGroupId, string screen)
    {
        return DataAccess.GetDataSet("SELECT addPrv FROM UserRights WHERE MenuId = @p0 AND UserGroup_Id = @p1", menuId, userGroupId);
    }
}
