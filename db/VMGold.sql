-- Tables and procedures of the database in use. A procedure's parameters carry the names that
-- the callers give them, so columns are always named through their table's alias.

CREATE TABLE ApplicationSettingsMaster (
    SettMastID INT PRIMARY KEY,
    AppID INT NOT NULL,
    SettName VARCHAR(100) NOT NULL
);

INSERT INTO ApplicationSettingsMaster VALUES (1, 1, 'DateFormat'), (2, 1, 'Currency'), (3, 2, 'Language');

CREATE TABLE ApplicationSettings (
    SettID INT AUTO_INCREMENT PRIMARY KEY,
    SettMastID INT NOT NULL,
    SettValue VARCHAR(1000),
    UserID INT NOT NULL,
    IFAID INT
);

CREATE TABLE RiskProfile (
    ProfID INT AUTO_INCREMENT PRIMARY KEY,
    ProfMastID INT,
    Type VARCHAR(50),
    Conservative DECIMAL(18, 2),
    Moderate DECIMAL(18, 2),
    Aggresive DECIMAL(18, 2),
    VeryAggresive DECIMAL(18, 2),
    UserID INT
);

CREATE TABLE GoalRecomendation (
    GoalRecoID INT AUTO_INCREMENT PRIMARY KEY,
    GoalMastID INT,
    FundType VARCHAR(50),
    PerfBasis VARCHAR(50),
    Conservative VARCHAR(50),
    Moderate VARCHAR(50),
    Aggresive VARCHAR(50),
    VeryAggresive VARCHAR(50),
    GoalFromYears INT,
    GoalToYears INT,
    UserID INT
);

CREATE TABLE WMDisclaimerSettings (
    DiscType VARCHAR(4) PRIMARY KEY,
    Disc TEXT
);

CREATE TABLE DataSubExpDetail (
    DistID INT PRIMARY KEY,
    ExpiDateCAMS DATETIME,
    CreaBy INT,
    CamsID VARCHAR(250),
    KarvID VARCHAR(250),
    KarvPass VARCHAR(250),
    SundID VARCHAR(250),
    SundPass VARCHAR(250),
    FranID VARCHAR(250),
    FranPass VARCHAR(250),
    FranUserID VARCHAR(250),
    FranUserPassword VARCHAR(250),
    IsCorporat BOOL
);

CREATE TABLE SelfAUMRec (
    IFAID INT PRIMARY KEY,
    OTP INT
);

CREATE TABLE GreetingsSettings (
    GreeSettID INT AUTO_INCREMENT PRIMARY KEY,
    GreeGallID INT,
    FromAge SMALLINT,
    ToAge SMALLINT,
    Gender VARCHAR(10),
    ImagePath VARCHAR(500),
    UserID INT
);

CREATE TABLE GreetingsHeaderFooter (
    GreeHeader TEXT,
    GreeFooter TEXT,
    UserID INT
);

CREATE TABLE IntiTypeDeta (
    IntiTypeDetaID INT PRIMARY KEY,
    IntiTypeMastID INT NOT NULL,
    AppID INT NOT NULL,
    MailSubj VARCHAR(500),
    MailBody TEXT,
    SMSText VARCHAR(1000),
    NotiText VARCHAR(1000)
);

INSERT INTO IntiTypeDeta VALUES
    (1, 1, 1, 'Happy birthday', 'Dear client, we wish you a happy birthday.', 'Happy birthday!', 'Happy birthday!'),
    (2, 2, 1, 'SIP due', 'Dear client, your SIP instalment is due.', 'Your SIP instalment is due.', 'SIP due'),
    (3, 2, 2, 'Premium due', 'Dear client, your premium is due.', 'Your premium is due.', 'Premium due');

CREATE TABLE IntiMessDeta (
    IntiMessDetaID INT AUTO_INCREMENT PRIMARY KEY,
    IntiTypeMastID INT,
    IntiTypeDetaID INT,
    MailSubj VARCHAR(500),
    MailBody TEXT,
    SMSText VARCHAR(1000),
    NotiText VARCHAR(1000),
    ModiBy INT
);

CREATE TABLE ScheduledIntimations (
    ScheIntiID INT AUTO_INCREMENT PRIMARY KEY,
    GrouID INT,
    IntiTypeDetaID INT,
    SendValue VARCHAR(100),
    Email INT,
    SMS INT,
    Notifications INT,
    ModiBy INT,
    Selected INT,
    EmaiServType INT,
    IncludeECS INT,
    IncludeMonthly INT,
    SenderEmailID VARCHAR(200),
    IncludePoliWise INT NOT NULL
);

CREATE TABLE ScheduledIntimationsRepoOptions (
    GrouID INT,
    IntiTypeDetaID INT,
    RepoOptiID SMALLINT,
    RepoValue VARCHAR(100),
    ModiBy INT
);

DELIMITER //

CREATE PROCEDURE spApplicationSettingsGet(appID INT, userID INT, IFAID INT)
BEGIN
    SELECT s.SettID, s.SettMastID, s.SettValue, s.UserID, IFNULL(s.IFAID, IFAID) AS IFAID
    FROM ApplicationSettings s JOIN ApplicationSettingsMaster m ON m.SettMastID = s.SettMastID
    WHERE m.AppID = appID AND s.UserID = userID ORDER BY s.SettID;
    SELECT * FROM RiskProfile r WHERE r.UserID = userID ORDER BY r.ProfID;
    SELECT * FROM GoalRecomendation g WHERE g.UserID = userID ORDER BY g.GoalRecoID;
    SELECT * FROM WMAdmin.AutoImportSettings a WHERE a.IFAID = IFAID;
    SELECT * FROM WMDisclaimerSettings d ORDER BY d.DiscType;
    SELECT * FROM DataSubExpDetail e WHERE e.DistID = IFAID;
    SELECT e.DistID, e.ExpiDateCAMS FROM DataSubExpDetail e WHERE e.DistID = IFAID;
    SELECT * FROM SelfAUMRec a WHERE a.IFAID = IFAID;
END //

CREATE PROCEDURE spApplicationSettingsSave(SettID INT, SettMastID INT, SettValue VARCHAR(1000), UserID INT, IFAID INT)
BEGIN
    IF SettID = 0 THEN
        INSERT INTO ApplicationSettings (SettMastID, SettValue, UserID, IFAID) VALUES (SettMastID, SettValue, UserID, IFAID);
    ELSE
        UPDATE ApplicationSettings s SET s.SettValue = SettValue WHERE s.SettID = SettID;
    END IF;
END //

CREATE PROCEDURE spApplicationSettingsRiskProfileSave(ProfId INT, ProfMastId INT, Type VARCHAR(50), Conservative DECIMAL(18, 2),
    Moderate DECIMAL(18, 2), Aggresive DECIMAL(18, 2), VeryAggresive DECIMAL(18, 2), UserID INT)
BEGIN
    IF IFNULL(ProfId, 0) = 0 THEN
        INSERT INTO RiskProfile VALUES (NULL, ProfMastId, Type, Conservative, Moderate, Aggresive, VeryAggresive, UserID);
    ELSE
        UPDATE RiskProfile r SET r.ProfMastID = ProfMastId, r.Type = Type, r.Conservative = Conservative, r.Moderate = Moderate,
            r.Aggresive = Aggresive, r.VeryAggresive = VeryAggresive, r.UserID = UserID WHERE r.ProfID = ProfId;
    END IF;
END //

CREATE PROCEDURE spApplicationSettingsGoalRecomSave(GoalRecoId INT, GoalMastId INT, Type VARCHAR(50), PerfBasis VARCHAR(50),
    Conservative VARCHAR(50), Moderate VARCHAR(50), Aggresive VARCHAR(50), VeryAggresive VARCHAR(50),
    GoalFromYears INT, GoalToYears INT, UserID INT)
BEGIN
    IF IFNULL(GoalRecoId, 0) = 0 THEN
        INSERT INTO GoalRecomendation VALUES (NULL, GoalMastId, Type, PerfBasis, Conservative, Moderate, Aggresive, VeryAggresive,
            GoalFromYears, GoalToYears, UserID);
    ELSE
        UPDATE GoalRecomendation g SET g.GoalMastID = GoalMastId, g.FundType = Type, g.PerfBasis = PerfBasis, g.Conservative = Conservative,
            g.Moderate = Moderate, g.Aggresive = Aggresive, g.VeryAggresive = VeryAggresive, g.GoalFromYears = GoalFromYears,
            g.GoalToYears = GoalToYears, g.UserID = UserID WHERE g.GoalRecoID = GoalRecoId;
    END IF;
END //

CREATE PROCEDURE spApplicationSettingsWMDisclaimer(DiscType VARCHAR(4), Disc TEXT)
BEGIN
    REPLACE INTO WMDisclaimerSettings VALUES (DiscType, Disc);
END //

CREATE PROCEDURE spInsertUpdateDataSubExpDetail(DistID INT, ExpiDateCAMS DATETIME, UserID INT, CamsID VARCHAR(250),
    KarvID VARCHAR(250), KarvPass VARCHAR(250), SundID VARCHAR(250), SundPass VARCHAR(250), FranID VARCHAR(250),
    FranPass VARCHAR(250), FranUserID VARCHAR(250), FrankUserPass VARCHAR(250), IsCorporat BOOL)
BEGIN
    REPLACE INTO DataSubExpDetail VALUES (DistID, ExpiDateCAMS, UserID, CamsID, KarvID, KarvPass, SundID, SundPass, FranID,
        FranPass, FranUserID, FrankUserPass, IsCorporat);
END //

CREATE PROCEDURE spApplicationSettingsSelfAUMRec(IFAID INT, OTP INT)
BEGIN
    REPLACE INTO SelfAUMRec VALUES (IFAID, OTP);
END //

CREATE PROCEDURE spGreetingsGet()
BEGIN
    SELECT g.*, 0 AS RowStatus FROM GreetingsSettings g ORDER BY g.GreeSettID;
END //

CREATE PROCEDURE spGreetingsSave(GreeSettID INT, GreeGallID INT, FromAge SMALLINT, ToAge SMALLINT, Gender VARCHAR(10),
    ImagePath VARCHAR(500), UserID SMALLINT)
BEGIN
    IF GreeSettID = 0 THEN
        INSERT INTO GreetingsSettings VALUES (NULL, GreeGallID, FromAge, ToAge, Gender, ImagePath, UserID);
    ELSE
        UPDATE GreetingsSettings g SET g.GreeGallID = GreeGallID, g.FromAge = FromAge, g.ToAge = ToAge, g.Gender = Gender,
            g.ImagePath = ImagePath, g.UserID = UserID WHERE g.GreeSettID = GreeSettID;
    END IF;
END //

CREATE PROCEDURE spGreetingsDelete(GreeSettID INT)
BEGIN
    DELETE FROM GreetingsSettings WHERE GreetingsSettings.GreeSettID = GreeSettID;
END //

CREATE PROCEDURE spGreetingsHeaderFooter(GreeHeader TEXT, GreeFooter TEXT, UserID INT)
BEGIN
    DELETE FROM GreetingsHeaderFooter;
    INSERT INTO GreetingsHeaderFooter VALUES (GreeHeader, GreeFooter, UserID);
END //

CREATE PROCEDURE spGreetingsHeaderFooterGet()
BEGIN
    SELECT h.GreeHeader, h.GreeFooter FROM GreetingsHeaderFooter h;
END //

-- With reset NULL, IntiTempID is an application and its templates come back; else IntiTempID is
-- a template. Each template gives its saved message, or its default text where none is saved
-- or reset is true.
CREATE PROCEDURE spIntiTemplateGet(IntiTempID INT, reset BOOL)
BEGIN
    SELECT IFNULL(m.IntiMessDetaID, 0) AS IntiMessDetaID, t.IntiTypeMastID, t.IntiTypeDetaID,
        IF(reset, t.MailSubj, IFNULL(m.MailSubj, t.MailSubj)) AS MailSubj,
        IF(reset, t.MailBody, IFNULL(m.MailBody, t.MailBody)) AS MailBody,
        IF(reset, t.SMSText, IFNULL(m.SMSText, t.SMSText)) AS SMSText,
        IF(reset, t.NotiText, IFNULL(m.NotiText, t.NotiText)) AS NotiText, IFNULL(m.ModiBy, 0) AS ModiBy
    FROM IntiTypeDeta t LEFT JOIN IntiMessDeta m ON m.IntiTypeDetaID = t.IntiTypeDetaID
    WHERE IF(reset IS NULL, t.AppID, t.IntiTypeDetaID) = IntiTempID ORDER BY t.IntiTypeDetaID;
END //

CREATE PROCEDURE spIntiTemplateSave(IntiMessDetaID INT, IntiTypeMastID INT, IntiTypeDetaID INT, MailSubj VARCHAR(500),
    MailBody TEXT, SMSText VARCHAR(1000), NotiText VARCHAR(1000), ModiBy INT)
BEGIN
    IF IntiMessDetaID = 0 THEN
        INSERT INTO IntiMessDeta VALUES (NULL, IntiTypeMastID, IntiTypeDetaID, MailSubj, MailBody, SMSText, NotiText, ModiBy);
    ELSE
        UPDATE IntiMessDeta m SET m.MailSubj = MailSubj, m.MailBody = MailBody, m.SMSText = SMSText, m.NotiText = NotiText,
            m.ModiBy = ModiBy WHERE m.IntiMessDetaID = IntiMessDetaID;
    END IF;
END //

CREATE PROCEDURE spScheduledIntimationsGet(GrouID INT)
BEGIN
    SELECT s.*, 0 AS IsCopied FROM ScheduledIntimations s WHERE s.GrouID = GrouID ORDER BY s.ScheIntiID;
    SELECT o.GrouID, o.IntiTypeDetaID, o.RepoOptiID, o.RepoValue, 1 AS OptiValue, 1 AS IsValid
    FROM ScheduledIntimationsRepoOptions o WHERE o.GrouID = GrouID;
END //

CREATE PROCEDURE spScheduledIntimationsSave(ScheIntiID INT, GrouID INT, IntiTypeDetaID INT, SendValue VARCHAR(100), Email INT,
    SMS INT, Notifications INT, ModiBy INT, Selected INT, EmaiServType INT, IncludeECS INT, IncludeMonthly INT,
    SenderEmailID VARCHAR(200), IncludePoliWise INT)
BEGIN
    IF ScheIntiID = 0 THEN
        INSERT INTO ScheduledIntimations VALUES (NULL, GrouID, IntiTypeDetaID, SendValue, Email, SMS, Notifications, ModiBy,
            Selected, EmaiServType, IncludeECS, IncludeMonthly, SenderEmailID, IFNULL(IncludePoliWise, 0));
    ELSE
        UPDATE ScheduledIntimations s SET s.GrouID = GrouID, s.IntiTypeDetaID = IntiTypeDetaID, s.SendValue = SendValue,
            s.Email = Email, s.SMS = SMS, s.Notifications = Notifications, s.ModiBy = ModiBy, s.Selected = Selected,
            s.EmaiServType = EmaiServType, s.IncludeECS = IncludeECS, s.IncludeMonthly = IncludeMonthly,
            s.SenderEmailID = SenderEmailID, s.IncludePoliWise = IFNULL(IncludePoliWise, s.IncludePoliWise)
        WHERE s.ScheIntiID = ScheIntiID;
    END IF;
END //

CREATE PROCEDURE spScheduledIntimationsDelete(GrouID INT)
BEGIN
    DELETE FROM ScheduledIntimations WHERE ScheduledIntimations.GrouID = GrouID;
END //

CREATE PROCEDURE spScheduledIntimationsRepoOptionDelete(GrouID INT)
BEGIN
    DELETE FROM ScheduledIntimationsRepoOptions WHERE ScheduledIntimationsRepoOptions.GrouID = GrouID;
END //

CREATE PROCEDURE spScheduledIntimationsRepoOptionsSave(GrouID INT, IntiTypeDetaID INT, RepoOptiID SMALLINT, ModiBy INT,
    RepoValue VARCHAR(100))
BEGIN
    INSERT INTO ScheduledIntimationsRepoOptions VALUES (GrouID, IntiTypeDetaID, RepoOptiID, RepoValue, ModiBy);
END //

DELIMITER ;
