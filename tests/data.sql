-- The tests' own OD rows: for the error paths, an app_no without a registration row and an out
-- time without its space; and an option stored in lower case.
delete from onduty_entry where from_date >= '2026-12-01';
insert into onduty_entry values
  ('X9', '2', '1', '2026-12-01', '2026-12-01', '9:00 AM', '11:00 AM', '1', 'OD', '13'),
  ('A2', '3', '1', '2026-12-02', '2026-12-02', '9:30AM', '12:00 PM', '1,2', 'OD', '13'),
  ('A1', '3', '1', '2026-12-03', '2026-12-03', '9:00 AM', '11:00 AM', '1', 'p', '13');
