-- The tables and columns that the page reads. Identifiers are unquoted, so the page's SQL
-- (Degree, TextValTable, Stud_name ...) finds them in any case.
create table collinfo (college_code varchar(10) primary key, collname varchar(100));
create table course (Course_Id varchar(10) primary key, Course_Name varchar(100), college_code varchar(10));
create table Department (Dept_Code varchar(10) primary key, Dept_Name varchar(100), college_code varchar(10));
create table Degree (Degree_Code varchar(10) primary key, Course_Id varchar(10), Dept_Code varchar(10), college_code varchar(10));
create table registration (app_no varchar(20) primary key, Stud_name varchar(100), Roll_Admit varchar(20), Reg_no varchar(20),
  roll_no varchar(20), current_semester varchar(2), degree_code varchar(10), batch_year varchar(4), sections varchar(5) default '', college_code varchar(10));
create table TextValTable (TextCode varchar(10), TextVal varchar(100), TextCriteria varchar(10), college_code varchar(10));
-- Hours of a day for a degree and semester.
create table PeriodAttndSchedule (degree_code varchar(10), semester varchar(2), No_of_hrs_per_day int);
-- The attendance options a college allows.
create table attendance_rights (college_code varchar(10), att_option varchar(10));
-- OD entries: times as "h:mm AM", hours as "1,2,5", purpose a TextValTable code.
create table onduty_entry (app_no varchar(20), semester varchar(2), purpose varchar(10), from_date date, to_date date,
  out_time varchar(10), in_time varchar(10), hours varchar(50), att_option varchar(10), college_code varchar(10));
