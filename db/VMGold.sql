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

DELIMITER //

CREATE PROCEDURE spApplicationSettingsGet(appID INT, userID INT, IFAID INT)
BEGIN
    SELECT s.SettID, s.SettMastID, s.SettValue, s.UserID, IFNULL(s.IFAID, IFAID) AS IFAID
    FROM ApplicationSettings s JOIN ApplicationSettingsMaster m ON m.SettMastID = s.SettMastID
    WHERE m.AppID = appID AND s.UserID = userID ORDER BY s.SettID;
END //

CREATE PROCEDURE spApplicationSettingsSave(SettID INT, SettMastID INT, SettValue VARCHAR(1000), UserID INT, IFAID INT)
BEGIN
    IF SettID = 0 THEN
        INSERT INTO ApplicationSettings (SettMastID, SettValue, UserID, IFAID) VALUES (SettMastID, SettValue, UserID, IFAID);
    ELSE
        UPDATE ApplicationSettings s SET s.SettValue = SettValue WHERE s.SettID = SettID;
    END IF;
END //

DELIMITER ;
