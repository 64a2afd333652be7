-- VMGSYS: the default greetings, by type and subtype.

CREATE TABLE GreetingsDefault (
    TypeID SMALLINT NOT NULL,
    SubTypeID SMALLINT NOT NULL,
    GreeGallID INT,
    FromAge SMALLINT,
    ToAge SMALLINT,
    Gender VARCHAR(10),
    ImagePath VARCHAR(500)
);

INSERT INTO GreetingsDefault VALUES (1, 1, 1, 0, 17, 'A', 'Default/1-1.jpg'), (1, 2, 2, 18, 120, 'A', 'Default/1-2.jpg');

DELIMITER //

CREATE PROCEDURE spGreetingsDefaultGet(TypeID SMALLINT, SubTypeID SMALLINT)
BEGIN
    SELECT g.* FROM GreetingsDefault g WHERE g.TypeID = TypeID AND g.SubTypeID = SubTypeID;
END //

DELIMITER ;
