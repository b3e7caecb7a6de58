/*
 * Runs a page for viewing and editing students' on-duty entries. On first load, Page_Load fills
 * the college and time dropdowns, lists every on-duty entry for the selected college in
 * FpShowODDetails, and lists the college's students under a select-all row in FpCalculateCGPA.
 * Clicking an entry sets cellclick, which lets FpShowODDetails_SelectedIndexChanged look the
 * student up by app_no. That handler then fills the cascading college, batch, degree, branch,
 * semester and section dropdowns in order, and builds a one-row FpStudentDetails sheet. It also
 * loads the entry's hours, dates, times, purpose and attendance option into disabled controls,
 * ready for an "Update". All queries go through Select and BindList, which pass values as numbered
 * parameters to the shared DAccess2 instance.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using FarPoint.Web.Spread;

public partial class AttendanceMOD_StudentOnDutyEntryDetailsNew : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Loads a clicked on-duty entry into the edit panel. It reads the row's hidden and visible
    /// cells, re-queries the student, replays the dropdown cascade and copies the stored times and
    /// hours into locked controls. Any exception is shown in lblErrSearch and mailed, so a bad cell
    /// format leaves the panel partly filled rather than crashing the page.
    /// </summary>
    protected void FpShowODDetails_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            lblAlertMsg.Text = string.Empty;
            divPopAlert.Visible = false;
            lblErrSearch.Text = string.Empty;
            lblErrSearch.Visible = false;
            // cellclick starts false on each new page instance, so this body runs only when
            // FpShowODDetails_CellClick has already set it in the same request.
            if (cellclick == true)
            {
                string ssrow = string.Empty;
                string sscol = string.Empty;
                // The active row index is kept as a string and converted back with Convert.ToInt32
                // on every cell read below.
                ssrow = FpShowODDetails.ActiveSheetView.ActiveRow.ToString();
                sscol = FpShowODDetails.ActiveSheetView.ActiveColumn.ToString();
                divODEntryDetails.Visible = false;
                // Rebinds the purpose list before the stored purpose is matched against it further
                // down.
                BindReason();
                // Column 0's Tag holds the app_no;
                // it is the sole key for the student query below.
                string selectedAppNo = Convert.ToString(FpShowODDetails.Sheets[0].Cells[Convert.ToInt32(ssrow), 0].Tag).Trim();
                string sem = Convert.ToString(FpShowODDetails.Sheets[0].Cells[Convert.ToInt32(ssrow), 1].Text).Trim();
                string purpose = Convert.ToString(FpShowODDetails.Sheets[0].Cells[Convert.ToInt32(ssrow), 8].Text).Trim();
                CheckBoxCellType checkAllNone = new CheckBoxCellType();
                FpStudentDetails.Sheets[0].Columns[6].CellType = checkAllNone;
                string attOption = FpShowODDetails.Sheets[0].Cells[Convert.ToInt32(ssrow), 13].Text;
                // Apostrophes in app_no are doubled so the value stays inside the SQL string
                // literal. The joins tie the student to its degree, department and course within
                // one college code, and only the first returned row is used.
                string selqry = "select r.Stud_name,r.Roll_Admit,r.Reg_no,r.current_semester,r.degree_code,r.batch_year,r.sections,r.app_no,r.roll_no,r.college_code,c.Course_Id from registration r,course c,Degree dg,Department dt where dt.Dept_Code=dg.Dept_Code and dg.Course_Id=c.Course_Id and dg.Degree_Code=r.degree_code and r.college_code=dt.college_code and r.college_code=c.college_code and c.college_code=dg.college_code AND r.app_no='" + selectedAppNo.Replace("'", "''") + "'";
                DataSet ds = da.select_method_wo_parameter(selqry, "Text");
                int sno = 0;
                TextCellType textCell = new TextCellType();
                // With no matching student the else branch shows "No Record Found" and leaves
                // divODEntryDetails hidden.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    divODEntryDetails.Visible = true;
                    sno++;
                    string studName = Convert.ToString(ds.Tables[0].Rows[0]["stud_name"]).Trim();
                    string appno = Convert.ToString(ds.Tables[0].Rows[0]["app_No"]).Trim();
                    string rollno = Convert.ToString(ds.Tables[0].Rows[0]["roll_no"]).Trim();
                    string regno = Convert.ToString(ds.Tables[0].Rows[0]["Reg_no"]).Trim();
                    string sem1 = Convert.ToString(ds.Tables[0].Rows[0]["current_semester"]).Trim();
                    string degree = Convert.ToString(ds.Tables[0].Rows[0]["degree_code"]).Trim();
                    string batchyear = Convert.ToString(ds.Tables[0].Rows[0]["batch_year"]).Trim();
                    string sec = Convert.ToString(ds.Tables[0].Rows[0]["sections"]).Trim();
                    string colcode = Convert.ToString(ds.Tables[0].Rows[0]["college_code"]).Trim();
                    string Course_Id = Convert.ToString(ds.Tables[0].Rows[0]["Course_Id"]).Trim();
                    string admiss = Convert.ToString(ds.Tables[0].Rows[0]["Roll_Admit"]).Trim();
                    // Fills cblHours with 1..N from the period schedule; the stored hours further
                    // down replace this list.
                    attendenace(degree, sem1, 0);
                    // The cascade is locked so an existing entry cannot be moved to another class
                    // while it is being updated.
                    ddlCollegeOD.Enabled = false;
                    ddlBatchOD.Enabled = false;
                    ddlBranchOD.Enabled = false;
                    ddlDegreeOD.Enabled = false;
                    ddlSemOD.Enabled = false;
                    ddlSecOD.Enabled = false;
                    // The order is required: each handler rebinds the next list from the values
                    // chosen so far. For example, ddlBranchOD_SelectedIndexChanged reads both
                    // ddlBranchOD and ddlBatchOD to list semesters, so setting the branch before
                    // the batch would query with a stale batch.
                    if (ddlCollegeOD.Items.Count > 0)
                    {
                        ddlCollegeOD.SelectedValue = colcode;
                        ddlCollegeOD_SelectedIndexChanged(new object(), new EventArgs());
                    }
                    if (ddlBatchOD.Items.Count > 0)
                    {
                        ddlBatchOD.SelectedValue = batchyear;
                        ddlBatchOD_SelectedIndexChanged(new object(), new EventArgs());
                    }
                    if (ddlDegreeOD.Items.Count > 0)
                    {
                        ddlDegreeOD.SelectedValue = Course_Id;
                        ddlDegreeOD_SelectedIndexChanged(new object(), new EventArgs());
                    }
                    if (ddlBranchOD.Items.Count > 0)
                    {
                        ddlBranchOD.SelectedValue = degree;
                        ddlBranchOD_SelectedIndexChanged(new object(), new EventArgs());
                    }
                    if (ddlSemOD.Items.Count > 0)
                    {
                        ddlSemOD.SelectedValue = sem1;
                        ddlSemOD_SelectedIndexChanged(new object(), new EventArgs());
                    }
                    if (ddlSecOD.Items.Count > 0)
                    {
                        ddlSecOD.Enabled = false;
                        // Index 0 is chosen first, so a student with a blank section keeps the
                        // first listed section selected.
                        ddlSecOD.SelectedIndex = 0;
                        if (sec.Trim().ToLower() != "")
                        {
                            ddlSecOD.SelectedValue = sec;
                        }
                    }
                    divPopODAlert.Visible = false;
                    // SetColumns resets the sheet to seven columns, then RowCount is cleared
                    // before the single student row is added.
                    Init_Spread(FpStudentDetails, 1);
                    FpStudentDetails.Sheets[0].RowCount = 0;
                    FpStudentDetails.Sheets[0].RowCount = FpStudentDetails.Sheets[0].RowCount + 1;
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 0].Text = Convert.ToString(sno);
                    // Hidden key values ride on the cells: batch and college on column 0, degree
                    // on column 1, section and Course_Id on column 2, and app_no on column 5.
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 0].Tag = batchyear;
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 0].Note = colcode;
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Center;
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 1].CellType = textCell;
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 1].Tag = degree;
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 1].Text = rollno;
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 1].Value = rollno;
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 2].Text = regno;
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 2].Tag = sec;
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 2].Note = Course_Id;
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 2].CellType = textCell;
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 3].Text = admiss;
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 4].Text = studName;
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 5].Text = sem1;
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 5].Tag = appno;
                    // The row's checkbox is pre-ticked and locked, so the one loaded student stays
                    // selected.
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 6].CellType = new CheckBoxCellType();
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 6].Locked = true;
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 6].Value = 1;
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 6].HorizontalAlign = HorizontalAlign.Center;
                    FpStudentDetails.Sheets[0].Cells[FpStudentDetails.Sheets[0].RowCount - 1, 5].Text = sem1;
                    // Column 11's Tag holds the comma-separated hours that Page_Load copied from
                    // the entry, for example "1,2,3".
                    txtNoOfHours.Text = Convert.ToString(FpShowODDetails.Sheets[0].Cells[Convert.ToInt32(ssrow), 11].Tag).Trim();
                    txtFromDateOD.Text = Convert.ToString(FpShowODDetails.Sheets[0].Cells[Convert.ToInt32(ssrow), 9].Text).Trim();
                    txtToDate.Text = Convert.ToString(FpShowODDetails.Sheets[0].Cells[Convert.ToInt32(ssrow), 10].Text).Trim();
                    btnPopSaveOD.Text = "Update";
                    // Times are expected as "h:mm SESSION", such as "9:05 AM". Splitting on the
                    // space gives the clock part and the AM/PM part; a value with no space makes
                    // index 1 throw into the catch block.
                    string outtime = FpShowODDetails.Sheets[0].Cells[Convert.ToInt32(ssrow), 11].Text;
                    string intime = FpShowODDetails.Sheets[0].Cells[Convert.ToInt32(ssrow), 12].Text;
                    string[] splitouttime = outtime.Split(' ');
                    string[] splitintime = intime.Split(' ');
                    string outtime1 = splitouttime[0].ToString();
                    string outtimehrmin = splitouttime[1].ToString();
                    string intime1 = splitintime[0].ToString();
                    string intimehrmin = splitintime[1].ToString();
                    // Split always returns at least one element, so an empty hours value adds one
                    // blank item. "1,2,3" adds three items, all ticked.
                    string[] allhrs1 = txtNoOfHours.Text.Split(',');
                    if (allhrs1.Length > 0)
                    {
                        cblHours.Items.Clear();
                        int itemindex = 0;
                        foreach (string hrs in allhrs1)
                        {
                            cblHours.Items.Add(new ListItem(hrs, hrs));
                            cblHours.Items[itemindex].Selected = true;
                            itemindex++;
                        }
                    }
                    // Single-digit parts are zero-padded to match the "00"-formatted dropdown
                    // items: "9:5" becomes "09" and "05".
                    string[] sploutTime = outtime1.Split(':');
                    string outtim1 = sploutTime[0];
                    string outtim2 = sploutTime[1];
                    if (sploutTime[0].Length == 1)
                    {
                        outtim1 = "0" + sploutTime[0];
                    }
                    if (outtim2.Length == 1)
                    {
                        outtim2 = "0" + sploutTime[1];
                    }
                    string[] splinTime = intime1.Split(':');
                    string inTim1 = splinTime[0].ToString();
                    string inTim2 = splinTime[1].ToString();
                    if (inTim1.Length == 1)
                    {
                        inTim1 = "0" + inTim1;
                    }
                    if (inTim2.Length == 1)
                    {
                        inTim2 = "0" + inTim2;
                    }
                    ddlOutTimeHr.Enabled = false;
                    ddlOutTimeMM.Enabled = false;
                    ddlOutTimeSess.Enabled = false;
                    // Column 11 fills the Out-time dropdowns and column 12
                    // fills the In-time dropdowns; swapping them would reverse the student's out
                    // and return times.
                    ddlOutTimeHr.Text = outtim1;
                    ddlOutTimeMM.Text = outtim2;
                    ddlOutTimeSess.Text = outtimehrmin;
                    ddlInTimeHr.Enabled = false;
                    ddlInTimeMM.Enabled = false;
                    ddlInTimeSess.Enabled = false;
                    ddlInTimeHr.Text = inTim1;
                    ddlInTimeMM.Text = inTim2;
                    ddlInTimeSess.Text = intimehrmin;
                    // The purpose cell shows the display text, so it is mapped back to its
                    // textcode for the college before being selected in ddlPurpose.
                    purpose = da.GetFunction("select textcode from TextValTable where TextCriteria='Attrs' and textval='" + purpose.Replace("'", "''") + "' and college_code='" + colcode.Replace("'", "''") + "'");
                    // An empty or "0" lookup result leaves the purpose selection unchanged.
                    if (purpose.Trim() != "" && purpose.Trim() != "0" && ddlPurpose.Items.Count > 0)
                    {
                        ddlPurpose.SelectedValue = purpose;
                    }
                    BindAttendanceRights();
                    ddlAttendanceOption.Enabled = false;
                    if (ddlAttendanceOption.Items.Count > 0)
                    {
                        // ListItem equality compares both Text and Value, and the options come
                        // from upper(att_option). Upper-casing both fields here is what lets
                        // Contains match them.
                        ListItem list = new ListItem(attOption.Trim().ToUpper(), attOption.Trim().ToUpper());
                        if (ddlAttendanceOption.Items.Contains(list))
                        {
                            ddlAttendanceOption.Text = list.Value;
                        }
                    }
                    btnPopSaveOD.Enabled = true;
                    // Page size equals the row count, so the single row shows on one page.
                    FpStudentDetails.Sheets[0].PageSize = FpStudentDetails.Sheets[0].RowCount;
                    FpStudentDetails.Height = 300;
                    FpStudentDetails.SaveChanges();
                }
                else
                {
                    // The return exits before any of the edit controls are changed.
                    lblAlertMsg.Text = "No Record Found";
                    divPopAlert.Visible = true;
                    return;
                }
            }
        }
        catch (Exception ex)
        {
            lblErrSearch.Text = Convert.ToString(ex);
            lblErrSearch.Visible = true;
            // The college code for the error mail comes from the session first, then from the
            // selected college, then from a fixed literal.
            da.sendErrorMail(ex, Session["collegecode"] != null ? Convert.ToString(Session["collegecode"]).Trim() : ddlCollege.Items.Count > 0 ? Convert.ToString(ddlCollege.SelectedValue).Trim() : "13", Convert.ToString(System.IO.Path.GetFileName(Request.Url.AbsolutePath)).Trim());
        }
    }
    /// <summary>
    /// Handles the FpCalculateCGPA select-all checkbox. SaveChanges pulls the client-side edits in
    /// first, so the checkbox value read here is the one the user just set.
    /// </summary>
    protected void FpCalculateCGPA_Command(object sender, SpreadCommandEventArgs e)
    {
        try
        {
            FpCalculateCGPA.SaveChanges();
            int rw = FpCalculateCGPA.Sheets[0].ActiveRow;
            int rn = FpCalculateCGPA.Sheets[0].ActiveColumn;
            // Only a command on cell (0,0), the "Select All" checkbox, propagates; edits to other
            // cells are left alone.
            if (rw == 0 && rn == 0)
            {
                int snValue = 0;
                // A value that is not a number parses to 0 and clears every row. For example,
                // ticking Select All with 30 students sets rows 1 to 30 to 1.
                int.TryParse(Convert.ToString(FpCalculateCGPA.Sheets[0].Cells[rw, rn].Value).Trim(), out snValue);
                for (int row = 1; row < FpCalculateCGPA.Sheets[0].RowCount; row++)
                {
                    if (snValue == 1)
                    {
                        FpCalculateCGPA.Sheets[0].Cells[row, rn].Value = 1;
                    }
                    else
                    {
                        FpCalculateCGPA.Sheets[0].Cells[row, rn].Value = 0;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            lblErrSearch.Text = Convert.ToString(ex);
            lblErrSearch.Visible = true;
            da.sendErrorMail(ex, Session["collegecode"] != null ? Convert.ToString(Session["collegecode"]).Trim() : ddlCollege.Items.Count > 0 ? Convert.ToString(ddlCollege.SelectedValue).Trim() : "13", Convert.ToString(System.IO.Path.GetFileName(Request.Url.AbsolutePath)).Trim());
        }
    }
    /// <summary>
    /// Shared data-access object that Select and the error handlers use.
    /// </summary>
    DAccess2 da = new DAccess2();
    /// <summary>
    /// Set by FpShowODDetails_CellClick and read by FpShowODDetails_SelectedIndexChanged within one
    /// request.
    /// </summary>
    bool cellclick = false;

    /// <summary>
    /// Builds the lists and grids on the first request only; postbacks keep their state from view
    /// state and the spread controls.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            BindList(ddlCollege, "select college_code,collname from collinfo order by college_code");
            BindList(ddlCollegeOD, "select college_code,collname from collinfo order by college_code");
            // One loop fills hours 01..12 and minutes 00..59, using the same "00" format that the
            // edit handler pads stored times to.
            for (int i = 0; i < 60; i++)
            {
                if (i >= 1 && i <= 12)
                {
                    ddlOutTimeHr.Items.Add(i.ToString("00"));
                    ddlInTimeHr.Items.Add(i.ToString("00"));
                }
                ddlOutTimeMM.Items.Add(i.ToString("00"));
                ddlInTimeMM.Items.Add(i.ToString("00"));
            }
            foreach (string sess in new string[] { "AM", "PM" })
            {
                ddlOutTimeSess.Items.Add(sess);
                ddlInTimeSess.Items.Add(sess);
            }
            string collegecode = ddlCollege.SelectedValue;
            SheetView odSheet = FpShowODDetails.Sheets[0];
            SetColumns(odSheet, "S.No", "Semester", "Roll No", "Reg No", "Admission No", "Student Name", "Batch", "Section", "Purpose", "From Date", "To Date", "Out Time", "In Time", "Attendance Option");
            // Result columns 1..13 are laid out in the same order as sheet columns 1..13, and
            // app_no at 0 and hours at 14 are read by name. Changing the select list therefore
            // shifts the grid.
            DataTable od = Select("select o.app_no,o.semester,r.roll_no,r.Reg_no,r.Roll_Admit,r.Stud_name,r.batch_year,r.sections,t.textval,to_char(o.from_date,'DD/MM/YYYY'),to_char(o.to_date,'DD/MM/YYYY'),o.out_time,o.in_time,o.att_option,o.hours from onduty_entry o left join registration r on r.app_no=o.app_no left join TextValTable t on t.textcode=o.purpose and t.TextCriteria='Attrs' and t.college_code=o.college_code where o.college_code=@p0 order by o.from_date,o.app_no", collegecode).Tables[0];
            odSheet.RowCount = od.Rows.Count;
            for (int row = 0; row < od.Rows.Count; row++)
            {
                // Column 0 is skipped here because it gets a running number instead of the raw
                // app_no.
                for (int col = 1; col < 14; col++)
                {
                    odSheet.Cells[row, col].Text = Convert.ToString(od.Rows[row][col]);
                }
                odSheet.Cells[row, 0].Text = Convert.ToString(row + 1);
                // These Tags hold app_no and the stored hours, which
                // FpShowODDetails_SelectedIndexChanged reads back when a row is clicked.
                odSheet.Cells[row, 0].Tag = Convert.ToString(od.Rows[row]["app_no"]);
                odSheet.Cells[row, 11].Tag = Convert.ToString(od.Rows[row]["hours"]);
            }
            // Row 0 of FpCalculateCGPA is the select-all row.
            SheetView cgpaSheet = FpCalculateCGPA.Sheets[0];
            SetColumns(cgpaSheet, "Select", "Roll No", "Student Name");
            cgpaSheet.Columns[0].CellType = new CheckBoxCellType();
            DataTable students = Select("select roll_no,Stud_name from registration where college_code=@p0 order by roll_no", collegecode).Tables[0];
            // One extra row is added because students start at row 1, below the select-all row.
            cgpaSheet.RowCount = students.Rows.Count + 1;
            cgpaSheet.Cells[0, 1].Text = "Select All";
            for (int row = 0; row < students.Rows.Count; row++)
            {
                cgpaSheet.Cells[row + 1, 1].Text = Convert.ToString(students.Rows[row]["roll_no"]);
                cgpaSheet.Cells[row + 1, 2].Text = Convert.ToString(students.Rows[row]["Stud_name"]);
            }
        }
    }

    /// <summary>
    /// Only flags the click. The detail loading happens in FpShowODDetails_SelectedIndexChanged,
    /// which checks this flag.
    /// </summary>
    protected void FpShowODDetails_CellClick(object sender, SpreadCommandEventArgs e)
    {
        cellclick = true;
    }

    /// <summary>
    /// Purpose options are keyed by textcode and show textval, filtered by the college chosen in
    /// ddlCollege.
    /// </summary>
    protected void BindReason()
    {
        BindList(ddlPurpose, "select textcode,textval from TextValTable where TextCriteria='Attrs' and college_code=@p0 order by textval", ddlCollege.SelectedValue);
    }

    /// <summary>Lists the hours of a day for the degree and semester in cblHours.</summary>
    protected void attendenace(string degree, string sem, int type)
    {
        // A schedule that is missing or not a number leaves hours at 0, so the list ends up empty.
        // A value of 7 lists items 1 to 7.
        cblHours.Items.Clear();
        int hours = 0;
        DataTable schedule = Select("select No_of_hrs_per_day from PeriodAttndSchedule where degree_code=@p0 and semester=@p1", degree, sem).Tables[0];
        if (schedule.Rows.Count > 0)
        {
            int.TryParse(Convert.ToString(schedule.Rows[0][0]), out hours);
        }
        for (int hour = 1; hour <= hours; hour++)
        {
            cblHours.Items.Add(Convert.ToString(hour));
        }
    }

    /// <summary>
    /// First step of the cascade: the college picks the batches. Each handler below narrows by the
    /// selections made before it.
    /// </summary>
    protected void ddlCollegeOD_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindList(ddlBatchOD, "select distinct batch_year from registration where college_code=@p0 order by batch_year desc", ddlCollegeOD.SelectedValue);
    }

    protected void ddlBatchOD_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindList(ddlDegreeOD, "select Course_Id,Course_Name from course where college_code=@p0 order by Course_Name", ddlCollegeOD.SelectedValue);
    }

    protected void ddlDegreeOD_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindList(ddlBranchOD, "select dg.Degree_Code,dt.Dept_Name from Degree dg,Department dt where dt.Dept_Code=dg.Dept_Code and dg.Course_Id=@p0 and dg.college_code=@p1 order by dt.Dept_Name", ddlDegreeOD.SelectedValue, ddlCollegeOD.SelectedValue);
    }

    /// <summary>
    /// Semesters come from students actually registered in that branch and batch, not from a fixed
    /// range.
    /// </summary>
    protected void ddlBranchOD_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindList(ddlSemOD, "select distinct current_semester from registration where degree_code=@p0 and batch_year=@p1 order by current_semester", ddlBranchOD.SelectedValue, ddlBatchOD.SelectedValue);
    }

    protected void ddlSemOD_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Blank sections are excluded, so a class with no sections gives an empty list.
        BindList(ddlSecOD, "select distinct sections from registration where degree_code=@p0 and batch_year=@p1 and current_semester=@p2 and sections<>'' order by sections", ddlBranchOD.SelectedValue, ddlBatchOD.SelectedValue, ddlSemOD.SelectedValue);
    }

    /// <summary>
    /// The sheet is given the seven columns that the single student row in
    /// FpShowODDetails_SelectedIndexChanged fills; the type argument is not read.
    /// </summary>
    protected void Init_Spread(FpSpread spread, int type)
    {
        SetColumns(spread.Sheets[0], "S.No", "Roll No", "Reg No", "Admission No", "Student Name", "Semester", "Select");
    }

    /// <summary>
    /// Options are upper-cased in SQL, and the edit handler matches against them by upper-casing
    /// the stored value.
    /// </summary>
    protected void BindAttendanceRights()
    {
        BindList(ddlAttendanceOption, "select upper(att_option) from attendance_rights where college_code=@p0 order by 1", ddlCollegeOD.SelectedValue);
    }

    /// <summary>
    /// Replaces the column count outright, so any extra columns from an earlier layout are dropped.
    /// </summary>
    void SetColumns(SheetView sheet, params string[] labels)
    {
        sheet.ColumnCount = labels.Length;
        for (int col = 0; col < labels.Length; col++)
        {
            sheet.Columns[col].Label = labels[col];
        }
    }

    /// <summary>Runs the query with the values as @p0, @p1 ...</summary>
    DataSet Select(string sql, params string[] values)
    {
        // Values are named by position: Select(sql, degree, sem) binds @p0 to degree and @p1 to
        // sem. Callers must write their placeholders in that order.
        Hashtable parameters = new Hashtable();
        for (int i = 0; i < values.Length; i++)
        {
            parameters.Add("@p" + i, values[i]);
        }
        // Callers take only Tables[0] from the returned DataSet.
        return da.select_method(sql, parameters, "Text");
    }

    /// <summary>Fills the list from the query: value the first column, text the last.</summary>
    void BindList(ListControl list, string sql, params string[] values)
    {
        DataTable table = Select(sql, values).Tables[0];
        // For a one-column query such as batch_year, the first and last columns are the same, so
        // value and text match.
        list.DataValueField = table.Columns[0].ColumnName;
        list.DataTextField = table.Columns[table.Columns.Count - 1].ColumnName;
        list.DataSource = table;
        list.DataBind();
    }
}
