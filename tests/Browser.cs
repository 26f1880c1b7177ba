using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A browser's visit to the started site: keeps the session cookie and posts a page's fields back.</summary>
public class Browser
{
    readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() })
    { BaseAddress = new Uri("http://127.0.0.1:8080/") };
    string path;
    public HttpResponseMessage Response;
    public string Html;

    public static Browser SignIn(string user = "admin", string password = "admin123")
    {
        Browser browser = new Browser();
        browser.Get("index.aspx");
        browser.Post("btnLogin", "txtUserName=" + user, "txtPassword=" + password);
        return browser;
    }

    /// <summary>Signs in and opens the page.</summary>
    public static Browser Open(string url, string user = "admin", string password = "admin123")
    {
        Browser browser = SignIn(user, password);
        browser.Get(url);
        return browser;
    }

    public string Location => Response.Headers.Location?.OriginalString;

    public string Get(string url)
    {
        path = url.Split('?')[0];
        Response = client.GetAsync(url.Replace(" ", "%20")).Result;
        return Html = Response.Content.ReadAsStringAsync().Result;
    }

    /// <summary>
    /// Posts the form as a browser would: its hidden, text and password fields, ticked checkboxes
    /// and selected options, then each "name=value" given ("name" alone leaves the field out), and
    /// the button pressed.
    /// </summary>
    public string Post(string button, params string[] fields)
    {
        var form = new Dictionary<string, string>();
        foreach (Match input in Regex.Matches(Html, "<input [^>]*>"))
        {
            string type = Attribute(input.Value, "type"), name = Attribute(input.Value, "name");
            if (type == "checkbox" && input.Value.Contains("checked=\"checked\"")) form[name] = "on";
            else if (type == "hidden" || type == "text" || type == "password") form[name] = Attribute(input.Value, "value") ?? "";
        }
        foreach (Match select in Regex.Matches(Html, "<select name=\"([^\"]*)\".*?</select>", RegexOptions.Singleline))
        {
            Match option = Regex.Match(select.Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
            form[select.Groups[1].Value] = option.Success ? option.Groups[1].Value : Regex.Match(select.Value, "<option value=\"([^\"]*)\"").Groups[1].Value;
        }
        foreach (string field in fields)
        {
            string[] pair = field.Split('=', 2);
            if (pair.Length == 1) form.Remove(pair[0]); else form[pair[0]] = pair[1];
        }
        if (button != null) form[button] = "x";
        Response = client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
        return Html = Response.Content.ReadAsStringAsync().Result;
    }

    static string Attribute(string tag, string name)
    {
        Match m = Regex.Match(tag, " " + name + "=\"([^\"]*)\"");
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
    }

    public string Value(string id) => Attribute(Regex.Match(Html, "<input [^>]*id=\"" + id + "\"[^>]*>").Value, "value");

    /// <summary>A chart's points as "argument=value;..." in the order shown.</summary>
    public string Chart(string id)
    {
        string chart = Regex.Match(Html, "<div id=\"" + id + "\" class=\"chart\">.*?</div>").Value;
        return string.Join(";", Regex.Matches(chart, "<tr><td>(.*?)</td><td>(.*?)</td></tr>").Select(m => WebUtility.HtmlDecode(m.Groups[1].Value) + "=" + m.Groups[2].Value));
    }
}

/// <summary>The site's database, reached with psql through the PG* variables that scripts/test.sh sets.</summary>
public static class Db
{
    public static string Run(string sql)
    {
        var psql = new ProcessStartInfo("psql", new[] { "-v", "ON_ERROR_STOP=1", "-qtA", "-c", sql }) { RedirectStandardOutput = true, RedirectStandardError = true };
        using Process process = Process.Start(psql);
        string output = process.StandardOutput.ReadToEnd();
        string error = process.StandardError.ReadToEnd();
        process.WaitForExit();
        if (process.ExitCode != 0) throw new Exception(error);
        return output.Trim();
    }

    /// <summary>Loads db/schema.sql anew: the seeded rows only.</summary>
    public static void Reset()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "db", "schema.sql"))) dir = Path.GetDirectoryName(dir);
        Run("DROP SCHEMA public CASCADE; CREATE SCHEMA public;");
        Run(File.ReadAllText(Path.Combine(dir, "db", "schema.sql")));
    }

    /// <summary>
    /// Adds the employee with the card (once) and a day for each word from the first date:
    /// P[worked minutes][/OT minutes] present, A absent, - no row.
    /// </summary>
    public static void Days(string card, DateTime first, string days)
    {
        string sql = $"INSERT INTO Employees (EmpCardNo, EmpName) VALUES ('{card}', 'Emp {card}') ON CONFLICT DO NOTHING;";
        string[] words = days.Split(' ');
        for (int i = 0; i < words.Length; i++)
        {
            if (words[i] == "-") continue;
            string[] minutes = (words[i].Substring(1) + "/0").Split('/');
            sql += $"INSERT INTO Attendance SELECT EmpAutoID, '{first.AddDays(i):yyyy-MM-dd}', {(words[i][0] == 'P' ? "true" : "false")}, {(minutes[0] == "" ? "0" : minutes[0])}, {minutes[1]} FROM Employees WHERE EmpCardNo = '{card}';";
        }
        Run(sql);
    }

    public static string Date(DateTime date) => date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
}
