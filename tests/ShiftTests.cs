/*
 * Seeds three shifts, one of them crossing midnight, and checks the star-separated pattern
 * endpoint: one list is answered with the overlapping pair's names, and the other, which holds
 * -Select, is answered with Success.
 */
using Xunit;

public class ShiftTests
{
    [Fact]
    public void PatternAnswersTheFirstOverlapOrSuccess()
    {
        Db.Reset();
        Db.Run("INSERT INTO Shifts (ShiftName, StartTime, EndTime) VALUES ('Night', '22:00', '06:00'), ('Early', '05:00', '13:00'), ('General', '09:00', '17:00')");
        Browser browser = Browser.SignIn();
        Assert.Equal("Shift Overlapping for Night And Early", browser.Get("Masters/ShiftPatternRemote.aspx?shiftValue=3*1*2"));
        Assert.Equal("Success", browser.Get("Masters/ShiftPatternRemote.aspx?shiftValue=1*-Select*2*3"));
    }
}
