insert into collinfo values ('13', 'Demo College of Engineering');
insert into course values ('1', 'B.E.', '13'), ('2', 'M.B.A.', '13');
insert into Department values ('10', 'Computer Science', '13'), ('20', 'Management', '13');
insert into Degree values ('101', '1', '10', '13'), ('201', '2', '20', '13');
insert into registration values
  ('A1', 'Arun Kumar', 'ADM01', 'REG01', 'CS01', '3', '101', '2025', 'A', '13'),
  ('A2', 'Divya R', 'ADM02', 'REG02', 'CS02', '3', '101', '2025', 'B', '13'),
  ('A3', 'Meena S', 'ADM03', 'REG03', 'MB01', '1', '201', '2026', '', '13');
insert into TextValTable values ('1', 'Sports Meet', 'Attrs', '13'), ('2', 'Symposium', 'Attrs', '13');
insert into PeriodAttndSchedule values ('101', '3', 7), ('201', '1', 5);
insert into attendance_rights values ('13', 'OD'), ('13', 'P');
insert into onduty_entry values
  ('A1', '3', '2', '2026-11-02', '2026-11-03', '9:30 AM', '4:15 PM', '1,2,5', 'OD', '13'),
  ('A3', '1', '1', '2026-11-10', '2026-11-10', '10:05 AM', '1:00 PM', '2,3', 'P', '13');
