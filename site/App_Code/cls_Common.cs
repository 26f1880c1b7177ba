using System;
using System.Web;

public class cls_Common
{
    /// <summary>Keeps the open screen and its menu id in the session.</summary>
    public void menu(string screen, string menuId)
    {
        HttpContext.Current.Session["ScreenName"] = screen;
        HttpContext.Current.Session["MenuId"] = menuId;
    }

    /// <summary>
    /// Reads a date written in the given format (the culture's own separators, as the pages write
    /// them) and returns it as yyyy-MM-dd; "" stays "". A malformed date throws.
    /// </summary>
    public string DateConvertion(string format, string date)
    {
        if (date == "")
        {
            return "";
        }
        return DateTime.ParseExact(date, format, null).ToString("yyyy-MM-dd");
    }
}
