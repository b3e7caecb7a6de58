<%@ Page Language="C#" AutoEventWireup="true" CodeFile="StudentOnDutyEntryDetailsNew.aspx.cs" Inherits="AttendanceMOD_StudentOnDutyEntryDetailsNew" %>
<%@ Register Assembly="FarPoint.Web.Spread" Namespace="FarPoint.Web.Spread" TagPrefix="FarPoint" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Student On Duty Entry Details</title>
</head>
<body>
    <form id="form1" runat="server">
        College <asp:DropDownList ID="ddlCollege" runat="server" />
        <asp:Label ID="lblErrSearch" runat="server" ForeColor="Red" Visible="false" />
        <h3>OD Entries</h3>
        <FarPoint:FpSpread ID="FpShowODDetails" runat="server" BorderWidth="1" OnCellClick="FpShowODDetails_CellClick" OnSelectedIndexChanged="FpShowODDetails_SelectedIndexChanged" />
        <div id="divPopAlert" runat="server" visible="false">
            <asp:Label ID="lblAlertMsg" runat="server" />
        </div>
        <div id="divODEntryDetails" runat="server" visible="false">
            <h3>OD Entry</h3>
            College <asp:DropDownList ID="ddlCollegeOD" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCollegeOD_SelectedIndexChanged" />
            Batch <asp:DropDownList ID="ddlBatchOD" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBatchOD_SelectedIndexChanged" />
            Degree <asp:DropDownList ID="ddlDegreeOD" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDegreeOD_SelectedIndexChanged" />
            Branch <asp:DropDownList ID="ddlBranchOD" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBranchOD_SelectedIndexChanged" />
            Semester <asp:DropDownList ID="ddlSemOD" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSemOD_SelectedIndexChanged" />
            Section <asp:DropDownList ID="ddlSecOD" runat="server" />
            <FarPoint:FpSpread ID="FpStudentDetails" runat="server" BorderWidth="1" />
            No. of Hours <asp:TextBox ID="txtNoOfHours" runat="server" />
            <asp:CheckBoxList ID="cblHours" runat="server" RepeatDirection="Horizontal" />
            From <asp:TextBox ID="txtFromDateOD" runat="server" />
            To <asp:TextBox ID="txtToDate" runat="server" />
            Out Time <asp:DropDownList ID="ddlOutTimeHr" runat="server" /><asp:DropDownList ID="ddlOutTimeMM" runat="server" /><asp:DropDownList ID="ddlOutTimeSess" runat="server" />
            In Time <asp:DropDownList ID="ddlInTimeHr" runat="server" /><asp:DropDownList ID="ddlInTimeMM" runat="server" /><asp:DropDownList ID="ddlInTimeSess" runat="server" />
            Purpose <asp:DropDownList ID="ddlPurpose" runat="server" />
            Attendance Option <asp:DropDownList ID="ddlAttendanceOption" runat="server" />
            <asp:Button ID="btnPopSaveOD" runat="server" Text="Save" />
            <div id="divPopODAlert" runat="server" visible="false"></div>
        </div>
        <h3>Students</h3>
        <FarPoint:FpSpread ID="FpCalculateCGPA" runat="server" BorderWidth="1" OnButtonCommand="FpCalculateCGPA_Command" />
    </form>
</body>
</html>
