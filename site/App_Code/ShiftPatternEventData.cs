using System;
using System.Data;

public class ShiftPatternEventData
{
    /// <summary>
    /// One row with ShiftOverLapping (1 or 0), Shift1 and Shift2 when both ids name a shift. The
    /// first shift is worked on one day and the next on the following day; a shift whose end is
    /// not after its start ends on the next day, and only such a shift can reach into the next.
    /// </summary>
    public DataSet CheckShiftOverLapping(int shiftId, int nextShiftId)
    {
        return DataAccess.GetDataSet("SELECT CASE WHEN s1.EndTime <= s1.StartTime AND s1.EndTime > s2.StartTime THEN 1 ELSE 0 END AS ShiftOverLapping,"
            + " s1.ShiftName AS Shift1, s2.ShiftName AS Shift2 FROM Shifts s1, Shifts s2 WHERE s1.Shift_ID = @p0 AND s2.Shift_ID = @p1", shiftId, nextShiftId);
    }
}
