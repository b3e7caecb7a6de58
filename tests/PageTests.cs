/*
 * Exercises the running page over HTTP and checks the returned HTML with regular expressions. Each
 * test fetches the page with a GET and then sends post-backs built by PostBack from the previous
 * response, so view state carries over from one step to the next. ClickOdRow finds a row of the
 * FpShowODDetails grid by its text and posts a click on it. Table and Selected pull a grid, or a
 * drop-down's chosen value, out of the response for the assertions. All tests share one static
 * HttpClient.
 */
using System.Text.RegularExpressions;
using Xunit;

// Drives the page that ./test.sh started, as a browser does: a post-back sends the page's hidden
// fields with __EVENTTARGET and __EVENTARGUMENT ("row,col") and the ticked checkboxes.
public class PageTests
{
    const string Url = "http://127.0.0.1:8080/StudentOnDutyEntryDetailsNew.aspx";
    static readonly HttpClient Client = new HttpClient();

    static string PostBack(string html, string target, string argument, params string[] ticks)
    {
        // Only hidden inputs whose attributes come in the order name, id, value are picked up. Two
        // inputs with the same name would make ToDictionary throw.
        var form = Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
        form["__EVENTTARGET"] = target;
        form["__EVENTARGUMENT"] = argument;
        // A ticked checkbox is posted under its name with the value on. An unticked one is left
        // out, and the grid's SaveChanges turns an absent name into 0.
        foreach (string tick in ticks) form[tick] = "on";
        return Client.PostAsync(Url, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
    }

    /// <summary>
    /// The lazy match with Singleline stops at the first closing table tag after the id, so the
    /// result spans only that grid's rendered rows.
    /// </summary>
    static string Table(string html, string id) =>
        Regex.Match(html, "<table id=\"" + id + "\".*?</table>", RegexOptions.Singleline).Value;

    // Opens the page and clicks the OD row that shows the text.
    static string ClickOdRow(string text)
    {
        string html = Client.GetStringAsync(Url).Result;
        // Splitting on the row tag yields the text before the first row, then the header row, then
        // the data rows, so Skip(2) makes the index the data row number. For example, text in the
        // third data row gives 2 and the click argument "2,2". The >text< test needs the whole
        // cell text to match, and -1 means no row matched, which the assert reports with the text.
        int row = Table(html, "FpShowODDetails").Split("<tr>").Skip(2).ToList().FindIndex(r => r.Contains(">" + text + "<"));
        Assert.True(row >= 0, text);
        return PostBack(html, "FpShowODDetails", row + ",2");
    }

    /// <summary>
    /// Captures the value of the first option marked selected between the element's id and its
    /// closing select tag. An empty string means none was selected or the id was not found.
    /// </summary>
    static string Selected(string html, string id) =>
        Regex.Match(html, "id=\"" + id + "\"[^>]*>(?:(?!</select>).)*?<option selected=\"selected\" value=\"([^\"]*)\"", RegexOptions.Singleline).Groups[1].Value;

    [Fact]
    public void SelectingAnOdRowFillsTheFormForUpdate()
    {
        string html = ClickOdRow("Arun Kumar");
        Assert.Contains(">Arun Kumar<", Table(html, "FpStudentDetails"));
        Assert.Matches("name=\"FpStudentDetails\\$0_6\"[^>]*checked=\"checked\" disabled=\"disabled\"", html);
        Assert.Contains("value=\"1,2,5\" name=\"txtNoOfHours\"", html);
        Assert.Equal(3, Regex.Matches(html, "name=\"cblHours\\$\\d\" checked=\"checked\"").Count);
        Assert.Contains("value=\"02/11/2026\" name=\"txtFromDateOD\"", html);
        Assert.Contains("value=\"03/11/2026\" name=\"txtToDate\"", html);
        Assert.Contains("value=\"Update\" id=\"btnPopSaveOD\"", html);
        string[] expected = { "ddlCollegeOD=13", "ddlBatchOD=2025", "ddlDegreeOD=1", "ddlBranchOD=101", "ddlSemOD=3", "ddlSecOD=A",
            "ddlOutTimeHr=09", "ddlOutTimeMM=30", "ddlOutTimeSess=AM", "ddlInTimeHr=04", "ddlInTimeMM=15", "ddlInTimeSess=PM",
            "ddlPurpose=2", "ddlAttendanceOption=OD" };
        // Each name is mapped to its selected value and compared in order, so a failure shows
        // which list differs.
        Assert.Equal(expected, expected.Select(pair => pair.Split('=')[0] + "=" + Selected(html, pair.Split('=')[0])));

        // A student without a section still loads.
        html = ClickOdRow("Meena S");
        Assert.Equal("201", Selected(html, "ddlBranchOD"));
        Assert.Contains(">Meena S<", Table(html, "FpStudentDetails"));

        // An option stored in lower case selects the list's upper-case entry.
        html = ClickOdRow("03/12/2026");
        Assert.Equal("P", Selected(html, "ddlAttendanceOption"));
    }

    [Fact]
    public void ARowWithoutARegistrationGivesNoRecordFound()
    {
        string html = ClickOdRow("01/12/2026");
        Assert.Contains("No Record Found", html);
        Assert.DoesNotContain("id=\"divODEntryDetails\"", html);
    }

    [Fact]
    public void ATimeWithoutItsSpaceShowsAndMailsTheError()
    {
        string mailLog = Environment.GetEnvironmentVariable("MAIL_LOG");
        // The log's length before the click lets the later read look only at what this test
        // appended.
        long before = new FileInfo(mailLog).Length;
        string html = ClickOdRow("9:30AM");
        Assert.Matches("id=\"lblErrSearch\"[^>]*>System.IndexOutOfRangeException", html);
        // The pause gives the mail time to reach the log before it is read.
        Thread.Sleep(1000);
        Assert.Contains("Page: StudentOnDutyEntryDetailsNew.aspx", File.ReadAllText(mailLog).Substring((int)before));
    }

    /// <summary>
    /// One flag per checkbox input in FpCalculateCGPA, in page order, true where the input is
    /// checked.
    /// </summary>
    static bool[] Ticks(string html) =>
        Regex.Matches(Table(html, "FpCalculateCGPA"), "<input [^>]*>").Select(m => m.Value.Contains("checked")).ToArray();

    [Fact]
    public void TheSelectAllBoxTicksAndClearsEveryRow()
    {
        // Ticking only row 0's box and clicking it is expected to tick all four rows. The next
        // post leaves row 0 out while rows 1 to 3 stay ticked, which must clear them all. A click
        // on row 2 alone then changes just that row.
        string html = PostBack(Client.GetStringAsync(Url).Result, "FpCalculateCGPA", "0,0", "FpCalculateCGPA$0_0");
        Assert.Equal(new[] { true, true, true, true }, Ticks(html));
        html = PostBack(html, "FpCalculateCGPA", "0,0", "FpCalculateCGPA$1_0", "FpCalculateCGPA$2_0", "FpCalculateCGPA$3_0");
        Assert.Equal(new[] { false, false, false, false }, Ticks(html));
        html = PostBack(html, "FpCalculateCGPA", "2,0", "FpCalculateCGPA$2_0");
        Assert.Equal(new[] { false, false, true, false }, Ticks(html));
    }
}
