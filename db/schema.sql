-- Time-and-attendance compliance: tables, dashboard views and the rows needed to start.

CREATE TABLE UserGroups (
    UserGroup_Id serial PRIMARY KEY,
    UserGroupName varchar(50) NOT NULL UNIQUE
);

-- The employees; those with a user name and password can sign in.
CREATE TABLE Employees (
    EmpAutoID serial PRIMARY KEY,
    EmpCardNo varchar(20) NOT NULL UNIQUE,
    EmpName varchar(100) NOT NULL,
    UserName varchar(50) UNIQUE,
    Password varchar(50),
    UserGroup_Id int REFERENCES UserGroups,
    IsBlocked boolean NOT NULL DEFAULT false
);

CREATE TABLE GeneralSettings (
    MDateFormat varchar(20) NOT NULL,
    IDateFormat varchar(20) NOT NULL,
    WeekStartDay varchar(1) NOT NULL,
    WeekEndDay varchar(1) NOT NULL,
    ActiveLanguage varchar(50) NOT NULL
);

-- The rights of a group on a menu (307: policy configuration).
CREATE TABLE UserRights (
    UserGroup_Id int NOT NULL REFERENCES UserGroups,
    MenuId int NOT NULL,
    addPrv int NOT NULL,
    PRIMARY KEY (UserGroup_Id, MenuId)
);

-- The one policy row: minutes for Daily_Hrs, Daily_AftrShftStart_Hrs and unBlockingHrs, hours
-- for Weekly_Hrs and Quarterly_Hrs, days for Day_Value and Cont_Value.
CREATE TABLE PolicyConfig (
    Policy_Id serial PRIMARY KEY,
    Daily_Rrd boolean NOT NULL,
    Daily_Hrs int NOT NULL,
    Day_Rqrd boolean NOT NULL,
    Day_Value int NOT NULL,
    Weekly_Rqrd boolean NOT NULL,
    Weekly_Hrs int NOT NULL,
    Quarterly_Rqrd boolean NOT NULL,
    Quarterly_Hrs int NOT NULL,
    Cont_Absent boolean NOT NULL,
    Cont_Value int NOT NULL,
    ApproFolderPath varchar(260) NOT NULL DEFAULT '',
    EmpAPI1 varchar(260) NOT NULL DEFAULT '',
    EmpAPI2 varchar(260) NOT NULL DEFAULT '',
    EmpAPI3 varchar(260) NOT NULL DEFAULT '',
    BlockAPI varchar(260) NOT NULL DEFAULT '',
    LogDownloadAPI varchar(260) NOT NULL DEFAULT '',
    userName varchar(50) NOT NULL DEFAULT '',
    password varchar(50) NOT NULL DEFAULT '',
    DataProcessDate date,
    isRequired_NoPunch boolean NOT NULL,
    Daily_AftrShftStart_Hrs int NOT NULL,
    unBlockingHrs int NOT NULL,
    ModifiedBy int,
    ModifiedDate timestamp
);

-- One row per employee and day.
CREATE TABLE Attendance (
    EmpAutoID int NOT NULL REFERENCES Employees,
    AttDate date NOT NULL,
    IsPresent boolean NOT NULL,
    WorkedMinutes int NOT NULL DEFAULT 0,
    OTMinutes int NOT NULL DEFAULT 0,
    PRIMARY KEY (EmpAutoID, AttDate)
);

CREATE TABLE Shifts (
    Shift_ID serial PRIMARY KEY,
    ShiftName varchar(50) NOT NULL,
    StartTime time NOT NULL,
    EndTime time NOT NULL
);

-- The dashboard's labels, built from the policy row.
CREATE VIEW PolicyLabels AS
SELECT p.*,
    trim_scale(round(p.Daily_Hrs / 60.0, 2)) || ' Hrs' AS DailyLabel,
    p.Day_Value || CASE WHEN p.Day_Value % 100 IN (11, 12, 13) THEN 'th' WHEN p.Day_Value % 10 = 1 THEN 'st'
        WHEN p.Day_Value % 10 = 2 THEN 'nd' WHEN p.Day_Value % 10 = 3 THEN 'rd' ELSE 'th' END || ' Day' AS DayLabel,
    'Contin. ' || p.Cont_Value || ' Days' AS ContAbsentLabel,
    'Weekly ' || p.Weekly_Hrs || ' Hrs' AS WeekLabel,
    'Quart. ' || p.Quarterly_Hrs || ' OT Hrs' AS QuarterLabel,
    'Daily Deviated Log Status' AS lblDailyHeader,
    'Today Expected Deviation' AS lblTodayExpectedHeader,
    'Blocked And Active Employees' AS lblActiveEmpHeader,
    'Quarterly ' || p.Quarterly_Hrs || ' Hrs OT Deviated Employees' AS lblQuarterlyHeader,
    'Weekly Deviated Log Status' AS lblWeeklyHeader,
    'Monthly Deviated Log Status' AS lblMonthlyHeader
FROM PolicyConfig p;

-- The five kinds of deviation, numbered as the dashboard's 1/0 arguments are passed:
-- daily, present, weekly, quarterly, absent.
CREATE VIEW DeviationKinds AS
SELECT k.KindNo, k.Kind, k.Rqrd
FROM PolicyLabels l CROSS JOIN LATERAL (VALUES (1, l.DailyLabel, l.Daily_Rrd), (2, l.DayLabel, l.Day_Rqrd),
    (3, l.WeekLabel, l.Weekly_Rqrd), (4, l.QuarterLabel, l.Quarterly_Rqrd), (5, l.ContAbsentLabel, l.Cont_Absent)) k (KindNo, Kind, Rqrd);

-- Each attendance day with its place in the run of present or absent days, the minutes worked
-- over it and the six days before, and the OT since its four-month band began (Jan, May, Sep).
CREATE VIEW AttendanceRuns AS
SELECT a.EmpAutoID, a.AttDate, a.IsPresent, a.WorkedMinutes,
    row_number() OVER (PARTITION BY a.EmpAutoID, a.IsPresent, a.RunStart ORDER BY a.AttDate) AS RunNo,
    sum(a.WorkedMinutes) OVER (PARTITION BY a.EmpAutoID ORDER BY a.AttDate RANGE BETWEEN '6 days'::interval PRECEDING AND CURRENT ROW) AS WeekMinutes,
    sum(a.OTMinutes) OVER (PARTITION BY a.EmpAutoID, extract(year FROM a.AttDate), (extract(month FROM a.AttDate)::int - 1) / 4 ORDER BY a.AttDate) AS BandOTMinutes
FROM (SELECT t.*, t.AttDate - (row_number() OVER (PARTITION BY t.EmpAutoID, t.IsPresent ORDER BY t.AttDate))::int AS RunStart
      FROM Attendance t) a;

-- The employees a user may see: the one card given, and only himself unless SuperAdmin.
CREATE FUNCTION scoped_employees(card text, loginemp int, grp text) RETURNS SETOF Employees AS $$
SELECT * FROM Employees e
WHERE (card = '' OR e.EmpCardNo = card) AND (grp = 'SuperAdmin' OR e.EmpAutoID = loginemp)
$$ LANGUAGE sql STABLE;

-- Every deviation of the kinds ticked in `kinds` (one '1' or '0' a kind), with its figure:
-- hours for daily, weekly and quarterly, days in the run for present and absent.
CREATE FUNCTION dashboard_deviations(card text, loginemp int, grp text, kinds text)
RETURNS TABLE (EmpCardNo varchar, EmpName varchar, AttDate date, KindNo int, Kind text, Figure numeric) AS $$
SELECT e.EmpCardNo, e.EmpName, r.AttDate, k.KindNo, k.Kind,
    CASE k.KindNo WHEN 1 THEN round(r.WorkedMinutes / 60.0, 2) WHEN 3 THEN round(r.WeekMinutes / 60.0, 2)
        WHEN 4 THEN round(r.BandOTMinutes / 60.0, 2) ELSE r.RunNo END
FROM scoped_employees(card, loginemp, grp) e
JOIN AttendanceRuns r ON r.EmpAutoID = e.EmpAutoID
JOIN DeviationKinds k ON k.Rqrd AND substr(kinds, k.KindNo, 1) = '1'
CROSS JOIN PolicyConfig p
WHERE CASE k.KindNo WHEN 1 THEN r.IsPresent AND r.WorkedMinutes > p.Daily_Hrs
    WHEN 2 THEN r.IsPresent AND r.RunNo >= p.Day_Value
    WHEN 3 THEN r.WeekMinutes > p.Weekly_Hrs * 60
    WHEN 4 THEN r.BandOTMinutes > p.Quarterly_Hrs * 60
    ELSE NOT r.IsPresent AND r.RunNo >= p.Cont_Value END
$$ LANGUAGE sql STABLE;

-- Today's expected deviations: a present or absent run up to yesterday one day short of its threshold.
CREATE FUNCTION expected_deviations(card text, loginemp int, grp text, kinds text)
RETURNS TABLE (EmpCardNo varchar, EmpName varchar, KindNo int, Kind text, Days bigint) AS $$
SELECT e.EmpCardNo, e.EmpName, k.KindNo, k.Kind, r.RunNo
FROM scoped_employees(card, loginemp, grp) e
JOIN AttendanceRuns r ON r.EmpAutoID = e.EmpAutoID AND r.AttDate = current_date - 1
JOIN DeviationKinds k ON k.Rqrd AND substr(kinds, k.KindNo, 1) = '1' AND k.KindNo = CASE WHEN r.IsPresent THEN 2 ELSE 5 END
CROSS JOIN PolicyConfig p
WHERE r.RunNo = CASE k.KindNo WHEN 2 THEN p.Day_Value ELSE p.Cont_Value END - 1
$$ LANGUAGE sql STABLE;

INSERT INTO UserGroups (UserGroupName) VALUES ('SuperAdmin');
INSERT INTO Employees (EmpCardNo, EmpName, UserName, Password, UserGroup_Id) VALUES ('0001', 'Administrator', 'admin', 'admin123', 1);
INSERT INTO GeneralSettings VALUES ('dd/MM/yyyy', 'dd/mm/yy', '2', '1', 'Resources.English');
INSERT INTO UserRights VALUES (1, 307, 1);
INSERT INTO PolicyConfig (Daily_Rrd, Daily_Hrs, Day_Rqrd, Day_Value, Weekly_Rqrd, Weekly_Hrs, Quarterly_Rqrd, Quarterly_Hrs,
    Cont_Absent, Cont_Value, isRequired_NoPunch, Daily_AftrShftStart_Hrs, unBlockingHrs)
VALUES (true, 780, true, 7, true, 60, true, 75, true, 8, true, 120, 60);
