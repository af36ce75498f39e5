-- RalsaZa: the tables and stored procedures that iReal calls (T-SQL; batches end with GO).

-- ==== Projects, products, notifications and the marker table (part 1) ====

CREATE TABLE Project (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    UserID bigint NOT NULL,
    Name nvarchar(255) NOT NULL,
    Created datetime NOT NULL,
    Modified datetime NOT NULL
);
GO

CREATE TABLE Product (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    ProjectID bigint NOT NULL REFERENCES Project(ID) ON DELETE CASCADE,
    Name nvarchar(255) NOT NULL,
    SimultaneousVideoPlay bit NOT NULL,
    XmlFileUrl nvarchar(1000),
    DatFileUrl nvarchar(1000),
    Scope tinyint NOT NULL,
    Token nvarchar(255),
    ShowAds bit NOT NULL,
    ImagePortraitUrl nvarchar(1000),
    ImageLandscapeUrl nvarchar(1000),
    Title nvarchar(255),
    Picture nvarchar(1000),
    LocationLatitude float,
    LocationLongitude float,
    LocationRadius int,
    FXBloom bit NOT NULL,
    FXBloomParameters nvarchar(4000),
    FXColorCorrection bit NOT NULL,
    FXColorCorrectionParameters nvarchar(4000),
    FXTiltShift bit NOT NULL,
    FXTiltShiftParameters nvarchar(4000),
    FXChromaticAberration bit NOT NULL,
    FXChromaticAberrationParameters nvarchar(4000),
    Searchable bit NOT NULL,
    Description nvarchar(4000),
    Instructions nvarchar(4000),
    Tags nvarchar(4000),
    Language int NOT NULL,
    GoImmersive nvarchar(1000),
    PrintableUrl nvarchar(1000),
    SmartTerrain bit,
    Count bigint NOT NULL,
    TimeStamp datetime NOT NULL
);
GO

CREATE TABLE ProductNotification (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    ProductID bigint NOT NULL REFERENCES Product(ID) ON DELETE CASCADE,
    Type tinyint NOT NULL,
    Date datetime NOT NULL,
    ExpirationDate datetime NOT NULL,
    Data nvarchar(4000) NOT NULL
);
GO

CREATE TABLE ProductNotificationAnswer (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    NotificationID bigint NOT NULL REFERENCES ProductNotification(ID) ON DELETE CASCADE,
    Date datetime NOT NULL,
    Data nvarchar(4000) NOT NULL,
    Latitude nvarchar(50),
    Longitude nvarchar(50)
);
GO

CREATE TABLE Marker (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    ProductID bigint NOT NULL REFERENCES Product(ID) ON DELETE CASCADE,
    Type tinyint NOT NULL
);
GO

CREATE PROCEDURE InsertProject @Name nvarchar(255), @UserID bigint AS
INSERT INTO Project (Name, UserID, Created, Modified) VALUES (@Name, @UserID, GETDATE(), GETDATE());
GO

CREATE PROCEDURE UpdateProject @ID bigint, @Name nvarchar(255) AS
UPDATE Project SET Name = @Name, Modified = GETDATE() WHERE ID = @ID;
GO

-- Deletes the project, and its products with it.
CREATE PROCEDURE DeleteProject @ID bigint AS
DELETE FROM Project WHERE ID = @ID;
GO

CREATE PROCEDURE GetProject @ID bigint AS
SELECT ID, Name, UserID, Created, Modified FROM Project WHERE ID = @ID;
GO

-- The user's projects whose name contains the filter, by name; a limit of 0 or less gives them all.
CREATE PROCEDURE GetProjects @UserID bigint, @Filter nvarchar(255), @Limit int AS
SELECT TOP (CASE WHEN @Limit > 0 THEN @Limit ELSE 2147483647 END) ID, Name, UserID, Created, Modified FROM Project
WHERE UserID = @UserID AND Name LIKE CONCAT('%', @Filter, '%') ORDER BY Name;
GO

CREATE PROCEDURE InsertProduct @ProjectID bigint, @Name nvarchar(255), @SimultaneousVideoPlay bit,
    @XmlFileUrl nvarchar(1000), @DatFileUrl nvarchar(1000), @Scope tinyint, @Token nvarchar(255), @ShowAds bit,
    @ImagePortraitUrl nvarchar(1000), @ImageLandscapeUrl nvarchar(1000), @Title nvarchar(255), @Picture nvarchar(1000),
    @LocationLatitude float, @LocationLongitude float, @LocationRadius int,
    @FXBloom bit, @FXBloomParameters nvarchar(4000), @FXColorCorrection bit, @FXColorCorrectionParameters nvarchar(4000),
    @FXTiltShift bit, @FXTiltShiftParameters nvarchar(4000), @FXChromaticAberration bit, @FXChromaticAberrationParameters nvarchar(4000),
    @Searchable bit, @Description nvarchar(4000), @Instructions nvarchar(4000), @Tags nvarchar(4000), @Language int,
    @GoImmersive nvarchar(1000), @PrintableUrl nvarchar(1000) AS
INSERT INTO Product (ProjectID, Name, SimultaneousVideoPlay, XmlFileUrl, DatFileUrl, Scope, Token, ShowAds,
    ImagePortraitUrl, ImageLandscapeUrl, Title, Picture, LocationLatitude, LocationLongitude, LocationRadius,
    FXBloom, FXBloomParameters, FXColorCorrection, FXColorCorrectionParameters,
    FXTiltShift, FXTiltShiftParameters, FXChromaticAberration, FXChromaticAberrationParameters,
    Searchable, Description, Instructions, Tags, Language, GoImmersive, PrintableUrl, Count, TimeStamp)
VALUES (@ProjectID, @Name, @SimultaneousVideoPlay, @XmlFileUrl, @DatFileUrl, @Scope, @Token, @ShowAds,
    @ImagePortraitUrl, @ImageLandscapeUrl, @Title, @Picture, @LocationLatitude, @LocationLongitude, @LocationRadius,
    @FXBloom, @FXBloomParameters, @FXColorCorrection, @FXColorCorrectionParameters,
    @FXTiltShift, @FXTiltShiftParameters, @FXChromaticAberration, @FXChromaticAberrationParameters,
    @Searchable, @Description, @Instructions, @Tags, @Language, @GoImmersive, @PrintableUrl, 0, GETDATE());
GO

CREATE PROCEDURE UpdateProduct @ID bigint, @Name nvarchar(255), @SimultaneousVideoPlay bit,
    @XmlFileUrl nvarchar(1000), @DatFileUrl nvarchar(1000), @Scope tinyint, @Token nvarchar(255), @ShowAds bit,
    @ImagePortraitUrl nvarchar(1000), @ImageLandscapeUrl nvarchar(1000), @Title nvarchar(255), @Picture nvarchar(1000),
    @LocationLatitude float, @LocationLongitude float, @LocationRadius int,
    @FXBloom bit, @FXBloomParameters nvarchar(4000), @FXColorCorrection bit, @FXColorCorrectionParameters nvarchar(4000),
    @FXTiltShift bit, @FXTiltShiftParameters nvarchar(4000), @FXChromaticAberration bit, @FXChromaticAberrationParameters nvarchar(4000),
    @Searchable bit, @Description nvarchar(4000), @Instructions nvarchar(4000), @Tags nvarchar(4000), @Language int,
    @GoImmersive nvarchar(1000), @PrintableUrl nvarchar(1000) AS
UPDATE Product SET Name = @Name, SimultaneousVideoPlay = @SimultaneousVideoPlay, XmlFileUrl = @XmlFileUrl,
    DatFileUrl = @DatFileUrl, Scope = @Scope, Token = @Token, ShowAds = @ShowAds, ImagePortraitUrl = @ImagePortraitUrl,
    ImageLandscapeUrl = @ImageLandscapeUrl, Title = @Title, Picture = @Picture, LocationLatitude = @LocationLatitude,
    LocationLongitude = @LocationLongitude, LocationRadius = @LocationRadius,
    FXBloom = @FXBloom, FXBloomParameters = @FXBloomParameters,
    FXColorCorrection = @FXColorCorrection, FXColorCorrectionParameters = @FXColorCorrectionParameters,
    FXTiltShift = @FXTiltShift, FXTiltShiftParameters = @FXTiltShiftParameters,
    FXChromaticAberration = @FXChromaticAberration, FXChromaticAberrationParameters = @FXChromaticAberrationParameters,
    Searchable = @Searchable, Description = @Description, Instructions = @Instructions, Tags = @Tags,
    Language = @Language, GoImmersive = @GoImmersive, PrintableUrl = @PrintableUrl, TimeStamp = GETDATE()
WHERE ID = @ID;
GO

-- Deletes the product, and its markers and notifications with it.
CREATE PROCEDURE DeleteProduct @ID bigint AS
DELETE FROM Product WHERE ID = @ID;
GO

CREATE PROCEDURE MoveProduct @ID bigint, @ProjectID bigint AS
UPDATE Product SET ProjectID = @ProjectID, TimeStamp = GETDATE() WHERE ID = @ID;
GO

CREATE PROCEDURE GetProduct @ID bigint AS
SELECT p.*, pr.UserID FROM Product p JOIN Project pr ON pr.ID = p.ProjectID WHERE p.ID = @ID;
GO

-- The project's products whose name contains the filter, by name; a limit of 0 or less gives them all.
CREATE PROCEDURE GetProducts @ProjectID bigint, @Filter nvarchar(255), @Limit int AS
SELECT TOP (CASE WHEN @Limit > 0 THEN @Limit ELSE 2147483647 END) p.*, pr.UserID FROM Product p JOIN Project pr ON pr.ID = p.ProjectID
WHERE p.ProjectID = @ProjectID AND p.Name LIKE CONCAT('%', @Filter, '%') ORDER BY p.Name;
GO

-- Every user's products whose name contains the filter, by name; a limit of 0 or less gives them all.
CREATE PROCEDURE GetProductsByName @Filter nvarchar(255), @Limit int AS
SELECT TOP (CASE WHEN @Limit > 0 THEN @Limit ELSE 2147483647 END) p.*, pr.UserID FROM Product p JOIN Project pr ON pr.ID = p.ProjectID
WHERE p.Name LIKE CONCAT('%', @Filter, '%') ORDER BY p.Name;
GO

-- The products of the users with that referrer whose name contains the filter, by name; a limit of 0 or less gives them all.
CREATE PROCEDURE GetProductsByReferrer @Referrer nvarchar(255), @Filter nvarchar(255), @Limit int AS
SELECT TOP (CASE WHEN @Limit > 0 THEN @Limit ELSE 2147483647 END) p.*, pr.UserID FROM Product p JOIN Project pr ON pr.ID = p.ProjectID
WHERE pr.UserID IN (SELECT ID FROM Users WHERE Referrer = @Referrer) AND p.Name LIKE CONCAT('%', @Filter, '%') ORDER BY p.Name;
GO

-- Products located within @Radius metres of the point (flat-earth distance, 111320 m a degree), nearest first; a limit of 0 or less gives them all.
CREATE PROCEDURE GetProductsByLocation @Latitude float, @Longitude float, @Radius int, @Limit int AS
SELECT TOP (CASE WHEN @Limit > 0 THEN @Limit ELSE 2147483647 END) p.*, pr.UserID FROM Product p JOIN Project pr ON pr.ID = p.ProjectID
WHERE 111320 * SQRT(POWER(p.LocationLatitude - @Latitude, 2) + POWER((p.LocationLongitude - @Longitude) * COS(RADIANS(@Latitude)), 2)) <= @Radius
ORDER BY POWER(p.LocationLatitude - @Latitude, 2) + POWER((p.LocationLongitude - @Longitude) * COS(RADIANS(@Latitude)), 2);
GO

CREATE PROCEDURE ProductCount @ID bigint AS
UPDATE Product SET Count = Count + 1 WHERE ID = @ID;
GO

CREATE PROCEDURE ResetProductsCount @UserID bigint AS
UPDATE Product SET Count = 0 WHERE ProjectID IN (SELECT ID FROM Project WHERE UserID = @UserID);
GO

CREATE PROCEDURE InsertProductNotification @ProductID bigint, @Type tinyint, @ExpirationDate datetime, @Data nvarchar(4000) AS
INSERT INTO ProductNotification (ProductID, Type, Date, ExpirationDate, Data) VALUES (@ProductID, @Type, GETDATE(), @ExpirationDate, @Data);
GO

CREATE PROCEDURE UpdateProductNotification @ID bigint, @Type tinyint, @ExpirationDate datetime, @Data nvarchar(4000) AS
UPDATE ProductNotification SET Type = @Type, ExpirationDate = @ExpirationDate, Data = @Data WHERE ID = @ID;
GO

CREATE PROCEDURE DeleteProductNotification @ID bigint AS
DELETE FROM ProductNotification WHERE ID = @ID;
GO

-- With a date, deletes the product's notifications expired before it; without one (NULL), all of them.
CREATE PROCEDURE DeleteProductNotifications @ProductID bigint, @Date datetime AS
DELETE FROM ProductNotification WHERE ProductID = @ProductID AND (@Date IS NULL OR ExpirationDate < @Date);
GO

CREATE PROCEDURE GetProductNotification @ID bigint AS
SELECT ID, Type, Date, ExpirationDate, Data FROM ProductNotification WHERE ID = @ID;
GO

-- With a date, the product's notifications not yet expired at it; without one (NULL), all of them.
CREATE PROCEDURE GetProductNotifications @ProductID bigint, @Date datetime AS
SELECT ID, Type, Date, ExpirationDate, Data FROM ProductNotification
WHERE ProductID = @ProductID AND (@Date IS NULL OR ExpirationDate >= @Date) ORDER BY ID;
GO

CREATE PROCEDURE InsertProductNotificationAnswer @NotificationID bigint, @Data nvarchar(4000), @Latitude nvarchar(50), @Longitude nvarchar(50) AS
INSERT INTO ProductNotificationAnswer (NotificationID, Date, Data, Latitude, Longitude) VALUES (@NotificationID, GETDATE(), @Data, @Latitude, @Longitude);
GO

CREATE PROCEDURE GetProductNotificationAnswers @NotificationID bigint AS
SELECT ID, Date, Data, Latitude, Longitude FROM ProductNotificationAnswer WHERE NotificationID = @NotificationID ORDER BY ID;
GO

CREATE PROCEDURE GetMarkers @ProductID bigint AS
SELECT ID, ProductID, Type FROM Marker WHERE ProductID = @ProductID ORDER BY ID;
GO

CREATE PROCEDURE GetMarker @ID bigint AS
SELECT ID, ProductID, Type FROM Marker WHERE ID = @ID;
GO

-- ==== end of part 1 ====

-- ==== Marker kinds (part 2) ====


-- ==== end of part 2 ====

-- ==== AR objects, items and actions (part 3) ====


-- ==== end of part 3 ====
