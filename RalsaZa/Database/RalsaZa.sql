-- RalsaZa: the tables and stored procedures that iReal calls (T-SQL; batches end with GO).

-- ==== Projects, products, notifications and the marker table ====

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

-- ==== Marker kinds ====

CREATE TABLE FrameMarker (
    MarkerID bigint NOT NULL PRIMARY KEY REFERENCES Marker(ID) ON DELETE CASCADE,
    FrameMarkerID int NOT NULL
);
GO

CREATE TABLE ImageTarget (
    MarkerID bigint NOT NULL PRIMARY KEY REFERENCES Marker(ID) ON DELETE CASCADE,
    Target nvarchar(255) NOT NULL,
    ExtendedTracking bit NOT NULL,
    Type tinyint NOT NULL,
    ImageUrl nvarchar(1000) NULL,
    WidthInMeters float NOT NULL
);
GO

CREATE TABLE CylinderTarget (
    MarkerID bigint NOT NULL PRIMARY KEY REFERENCES Marker(ID) ON DELETE CASCADE,
    Target nvarchar(255) NOT NULL,
    ExtendedTracking bit NOT NULL
);
GO

CREATE TABLE MultiTarget (
    MarkerID bigint NOT NULL PRIMARY KEY REFERENCES Marker(ID) ON DELETE CASCADE,
    Target nvarchar(255) NOT NULL,
    ExtendedTracking bit NOT NULL,
    CubeWidth float NOT NULL,
    CubeHeight float NOT NULL,
    CubeLength float NOT NULL
);
GO

CREATE TABLE ObjectTarget (
    MarkerID bigint NOT NULL PRIMARY KEY REFERENCES Marker(ID) ON DELETE CASCADE,
    Target nvarchar(255) NOT NULL,
    ExtendedTracking bit NOT NULL,
    Height float NOT NULL,
    Length float NOT NULL,
    Width float NOT NULL,
    MaskUrl nvarchar(1000) NULL,
    MaskHeight float NULL,
    MaskLength float NULL,
    MaskWidth float NULL,
    MaskOffsetX float NULL,
    MaskOffsetY float NULL,
    MaskOffsetZ float NULL,
    MaskRotationX float NULL,
    MaskRotationY float NULL,
    MaskRotationZ float NULL,
    MaskVersion int NULL
);
GO

CREATE TABLE GroundPlane (
    MarkerID bigint NOT NULL PRIMARY KEY REFERENCES Marker(ID) ON DELETE CASCADE,
    Mode tinyint NOT NULL,
    EnableUIMode bit NOT NULL,
    PlaneFinderHeight float NOT NULL,
    MidAirPositionerDistance float NOT NULL,
    PhotosphereUrl nvarchar(1000) NULL,
    EnableLightEstimation bit NOT NULL,
    EnableCloudAnchor bit NOT NULL,
    PlaneFindingMode tinyint NOT NULL,
    AugmentedFaceMode tinyint NOT NULL,
    EnableBackgroundRenderer bit NOT NULL
);
GO

CREATE TABLE VuMark (
    MarkerID bigint NOT NULL PRIMARY KEY REFERENCES Marker(ID) ON DELETE CASCADE,
    Type tinyint NOT NULL,
    Value nvarchar(255) NOT NULL
);
GO

-- Marker.Type codes, as prvGetMarkers reads them: 1 frame marker, 2 image target, 3 cylinder
-- target, 4 multi target, 5 object target, 6 ground plane, 7 VuMark.

CREATE PROCEDURE InsertFrameMarker @ProductID bigint, @FrameMarkerID int AS
INSERT INTO Marker (ProductID, Type) VALUES (@ProductID, 1);
SELECT SCOPE_IDENTITY();
INSERT INTO FrameMarker (MarkerID, FrameMarkerID) VALUES (SCOPE_IDENTITY(), @FrameMarkerID);
GO

CREATE PROCEDURE InsertImageTarget @ProductID bigint, @Target nvarchar(255), @ExtendedTracking bit,
    @Type tinyint, @ImageUrl nvarchar(1000), @WidthInMeters float AS
INSERT INTO Marker (ProductID, Type) VALUES (@ProductID, 2);
SELECT SCOPE_IDENTITY();
INSERT INTO ImageTarget (MarkerID, Target, ExtendedTracking, Type, ImageUrl, WidthInMeters)
VALUES (SCOPE_IDENTITY(), @Target, @ExtendedTracking, @Type, @ImageUrl, @WidthInMeters);
GO

CREATE PROCEDURE InsertCylinderTarget @ProductID bigint, @Target nvarchar(255), @ExtendedTracking bit AS
INSERT INTO Marker (ProductID, Type) VALUES (@ProductID, 3);
SELECT SCOPE_IDENTITY();
INSERT INTO CylinderTarget (MarkerID, Target, ExtendedTracking) VALUES (SCOPE_IDENTITY(), @Target, @ExtendedTracking);
GO

CREATE PROCEDURE InsertMultiTarget @ProductID bigint, @Target nvarchar(255), @ExtendedTracking bit,
    @CubeWidth float, @CubeHeight float, @CubeLength float AS
INSERT INTO Marker (ProductID, Type) VALUES (@ProductID, 4);
SELECT SCOPE_IDENTITY();
INSERT INTO MultiTarget (MarkerID, Target, ExtendedTracking, CubeWidth, CubeHeight, CubeLength)
VALUES (SCOPE_IDENTITY(), @Target, @ExtendedTracking, @CubeWidth, @CubeHeight, @CubeLength);
GO

CREATE PROCEDURE InsertObjectTarget @ProductID bigint, @Target nvarchar(255), @ExtendedTracking bit,
    @Height float, @Length float, @Width float, @MaskUrl nvarchar(1000), @MaskHeight float, @MaskLength float,
    @MaskWidth float, @MaskOffsetX float, @MaskOffsetY float, @MaskOffsetZ float, @MaskRotationX float,
    @MaskRotationY float, @MaskRotationZ float, @MaskVersion int AS
INSERT INTO Marker (ProductID, Type) VALUES (@ProductID, 5);
SELECT SCOPE_IDENTITY();
INSERT INTO ObjectTarget (MarkerID, Target, ExtendedTracking, Height, Length, Width, MaskUrl, MaskHeight,
    MaskLength, MaskWidth, MaskOffsetX, MaskOffsetY, MaskOffsetZ, MaskRotationX, MaskRotationY, MaskRotationZ, MaskVersion)
VALUES (SCOPE_IDENTITY(), @Target, @ExtendedTracking, @Height, @Length, @Width, @MaskUrl, @MaskHeight,
    @MaskLength, @MaskWidth, @MaskOffsetX, @MaskOffsetY, @MaskOffsetZ, @MaskRotationX, @MaskRotationY, @MaskRotationZ, @MaskVersion);
GO

CREATE PROCEDURE InsertGroundPlane @ProductID bigint, @Mode tinyint, @EnableUIMode bit, @PlaneFinderHeight float,
    @MidAirPositionerDistance float, @PhotosphereUrl nvarchar(1000), @EnableLightEstimation bit,
    @EnableCloudAnchor bit, @PlaneFindingMode tinyint, @AugmentedFaceMode tinyint, @EnableBackgroundRenderer bit AS
INSERT INTO Marker (ProductID, Type) VALUES (@ProductID, 6);
SELECT SCOPE_IDENTITY();
INSERT INTO GroundPlane (MarkerID, Mode, EnableUIMode, PlaneFinderHeight, MidAirPositionerDistance, PhotosphereUrl,
    EnableLightEstimation, EnableCloudAnchor, PlaneFindingMode, AugmentedFaceMode, EnableBackgroundRenderer)
VALUES (SCOPE_IDENTITY(), @Mode, @EnableUIMode, @PlaneFinderHeight, @MidAirPositionerDistance, @PhotosphereUrl,
    @EnableLightEstimation, @EnableCloudAnchor, @PlaneFindingMode, @AugmentedFaceMode, @EnableBackgroundRenderer);
GO

CREATE PROCEDURE InsertVuMark @ProductID bigint, @Type tinyint, @Value nvarchar(255) AS
INSERT INTO Marker (ProductID, Type) VALUES (@ProductID, 7);
SELECT SCOPE_IDENTITY();
INSERT INTO VuMark (MarkerID, Type, Value) VALUES (SCOPE_IDENTITY(), @Type, @Value);
GO

CREATE PROCEDURE UpdateFrameMarker @ID bigint, @FrameMarkerID int AS
UPDATE FrameMarker SET FrameMarkerID = @FrameMarkerID WHERE MarkerID = @ID;
GO

CREATE PROCEDURE UpdateImageTarget @ID bigint, @Target nvarchar(255), @ExtendedTracking bit,
    @Type tinyint, @ImageUrl nvarchar(1000), @WidthInMeters float AS
UPDATE ImageTarget SET Target = @Target, ExtendedTracking = @ExtendedTracking, Type = @Type, ImageUrl = @ImageUrl,
    WidthInMeters = @WidthInMeters WHERE MarkerID = @ID;
GO

CREATE PROCEDURE UpdateCylinderTarget @ID bigint, @Target nvarchar(255), @ExtendedTracking bit AS
UPDATE CylinderTarget SET Target = @Target, ExtendedTracking = @ExtendedTracking WHERE MarkerID = @ID;
GO

CREATE PROCEDURE UpdateMultiTarget @ID bigint, @Target nvarchar(255), @ExtendedTracking bit,
    @CubeWidth float, @CubeHeight float, @CubeLength float AS
UPDATE MultiTarget SET Target = @Target, ExtendedTracking = @ExtendedTracking, CubeWidth = @CubeWidth,
    CubeHeight = @CubeHeight, CubeLength = @CubeLength WHERE MarkerID = @ID;
GO

-- Eleven NULL mask values (no mask) clear the stored mask.
CREATE PROCEDURE UpdateObjectTarget @ID bigint, @Target nvarchar(255), @ExtendedTracking bit,
    @Height float, @Length float, @Width float, @MaskUrl nvarchar(1000), @MaskHeight float, @MaskLength float,
    @MaskWidth float, @MaskOffsetX float, @MaskOffsetY float, @MaskOffsetZ float, @MaskRotationX float,
    @MaskRotationY float, @MaskRotationZ float, @MaskVersion int AS
UPDATE ObjectTarget SET Target = @Target, ExtendedTracking = @ExtendedTracking, Height = @Height, Length = @Length,
    Width = @Width, MaskUrl = @MaskUrl, MaskHeight = @MaskHeight, MaskLength = @MaskLength, MaskWidth = @MaskWidth,
    MaskOffsetX = @MaskOffsetX, MaskOffsetY = @MaskOffsetY, MaskOffsetZ = @MaskOffsetZ, MaskRotationX = @MaskRotationX,
    MaskRotationY = @MaskRotationY, MaskRotationZ = @MaskRotationZ, MaskVersion = @MaskVersion WHERE MarkerID = @ID;
GO

CREATE PROCEDURE UpdateGroundPlane @ID bigint, @Mode tinyint, @EnableUIMode bit, @PlaneFinderHeight float,
    @MidAirPositionerDistance float, @PhotosphereUrl nvarchar(1000), @EnableLightEstimation bit,
    @EnableCloudAnchor bit, @PlaneFindingMode tinyint, @AugmentedFaceMode tinyint, @EnableBackgroundRenderer bit AS
UPDATE GroundPlane SET Mode = @Mode, EnableUIMode = @EnableUIMode, PlaneFinderHeight = @PlaneFinderHeight,
    MidAirPositionerDistance = @MidAirPositionerDistance, PhotosphereUrl = @PhotosphereUrl,
    EnableLightEstimation = @EnableLightEstimation, EnableCloudAnchor = @EnableCloudAnchor,
    PlaneFindingMode = @PlaneFindingMode, AugmentedFaceMode = @AugmentedFaceMode,
    EnableBackgroundRenderer = @EnableBackgroundRenderer WHERE MarkerID = @ID;
GO

CREATE PROCEDURE UpdateVuMark @ID bigint, @Type tinyint, @Value nvarchar(255) AS
UPDATE VuMark SET Type = @Type, Value = @Value WHERE MarkerID = @ID;
GO

CREATE PROCEDURE GetFrameMarker @ID bigint AS
SELECT Marker.ID, Marker.ProductID, FrameMarker.FrameMarkerID AS MarkerID
FROM Marker INNER JOIN FrameMarker ON FrameMarker.MarkerID = Marker.ID WHERE Marker.ID = @ID;
GO

CREATE PROCEDURE GetImageTarget @ID bigint AS
SELECT Marker.ID, Marker.ProductID, ImageTarget.Target, ImageTarget.ExtendedTracking, ImageTarget.Type,
    ImageTarget.ImageUrl, ImageTarget.WidthInMeters
FROM Marker INNER JOIN ImageTarget ON ImageTarget.MarkerID = Marker.ID WHERE Marker.ID = @ID;
GO

CREATE PROCEDURE GetCylinderTarget @ID bigint AS
SELECT Marker.ID, Marker.ProductID, CylinderTarget.Target, CylinderTarget.ExtendedTracking
FROM Marker INNER JOIN CylinderTarget ON CylinderTarget.MarkerID = Marker.ID WHERE Marker.ID = @ID;
GO

CREATE PROCEDURE GetMultiTarget @ID bigint AS
SELECT Marker.ID, Marker.ProductID, MultiTarget.Target, MultiTarget.ExtendedTracking, MultiTarget.CubeWidth,
    MultiTarget.CubeHeight, MultiTarget.CubeLength
FROM Marker INNER JOIN MultiTarget ON MultiTarget.MarkerID = Marker.ID WHERE Marker.ID = @ID;
GO

CREATE PROCEDURE GetObjectTarget @ID bigint AS
SELECT Marker.ID, Marker.ProductID, ObjectTarget.Target, ObjectTarget.ExtendedTracking, ObjectTarget.Height,
    ObjectTarget.Length, ObjectTarget.Width, ObjectTarget.MaskUrl, ObjectTarget.MaskHeight, ObjectTarget.MaskLength,
    ObjectTarget.MaskWidth, ObjectTarget.MaskOffsetX, ObjectTarget.MaskOffsetY, ObjectTarget.MaskOffsetZ,
    ObjectTarget.MaskRotationX, ObjectTarget.MaskRotationY, ObjectTarget.MaskRotationZ, ObjectTarget.MaskVersion
FROM Marker INNER JOIN ObjectTarget ON ObjectTarget.MarkerID = Marker.ID WHERE Marker.ID = @ID;
GO

CREATE PROCEDURE GetGroundPlane @ID bigint AS
SELECT Marker.ID, Marker.ProductID, GroundPlane.Mode, GroundPlane.EnableUIMode, GroundPlane.PlaneFinderHeight,
    GroundPlane.MidAirPositionerDistance, GroundPlane.PhotosphereUrl, GroundPlane.EnableLightEstimation,
    GroundPlane.EnableCloudAnchor, GroundPlane.PlaneFindingMode, GroundPlane.AugmentedFaceMode,
    GroundPlane.EnableBackgroundRenderer
FROM Marker INNER JOIN GroundPlane ON GroundPlane.MarkerID = Marker.ID WHERE Marker.ID = @ID;
GO

CREATE PROCEDURE GetVuMark @ID bigint AS
SELECT Marker.ID, Marker.ProductID, VuMark.Type, VuMark.Value
FROM Marker INNER JOIN VuMark ON VuMark.MarkerID = Marker.ID WHERE Marker.ID = @ID;
GO

CREATE PROCEDURE DeleteMarker @ID bigint AS
DELETE FROM Marker WHERE ID = @ID;
GO

-- Only the product's image targets (Type 2); cylinder, multi and object targets are not counted.
CREATE PROCEDURE GetUsedImageTargets @ProductID bigint AS
SELECT Target FROM ImageTarget WHERE MarkerID IN (SELECT ID FROM Marker WHERE ProductID = @ProductID);
GO

CREATE PROCEDURE GetUsedFrameMarkerIDs @ProductID bigint AS
SELECT FrameMarkerID AS MarkerID FROM FrameMarker WHERE MarkerID IN (SELECT ID FROM Marker WHERE ProductID = @ProductID);
GO

-- ==== AR objects, items and actions ====

-- Common columns of every AR object; Type is the code prvGetARObjects switches on. No insert
-- writes Enabled, so a new AR object starts enabled until UpdateARObjectStatus changes it.
CREATE TABLE ARObject (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    MarkerID bigint NOT NULL REFERENCES Marker(ID) ON DELETE CASCADE,
    Type tinyint NOT NULL,
    Width float,
    Height float,
    OffsetX float,
    OffsetY float,
    OffsetZ float,
    RotationX float,
    RotationY float,
    RotationZ float,
    Surface tinyint,
    Immersive tinyint,
    ProjectedShadow bit,
    CropProjectedShadow bit,
    Name nvarchar(200),
    Enabled bit NOT NULL DEFAULT 1,
    Data nvarchar(4000),
    ActionsShowDistance int,
    MarkerlessTracking bit,
    MarkerlessTrackingUpdate bit,
    ActivateOnFirstTracking bit,
    PlaneManagerMode tinyint
);
GO

-- Type 1.
CREATE TABLE Video (
    ARObjectID bigint NOT NULL PRIMARY KEY REFERENCES ARObject(ID) ON DELETE CASCADE,
    Url nvarchar(500) NOT NULL,
    KeyframeUrl nvarchar(500),
    KeepAspectRatio bit NOT NULL,
    ChromaKey bit,
    ChromaKeyColor nvarchar(50),
    ChromaKeyThreshold float,
    ChromaKeySmoothing float,
    AutoPlay bit,
    HidePlayIcon bit,
    LocalPath nvarchar(500),
    Triggers nvarchar(4000),
    MusicUrl nvarchar(500),
    MusicVolume float
);
GO

CREATE TABLE VideoItem (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    ARObjectID bigint NOT NULL REFERENCES ARObject(ID) ON DELETE CASCADE,
    Url nvarchar(500) NOT NULL,
    LocalPath nvarchar(500),
    Title nvarchar(200),
    Description nvarchar(4000),
    [References] nvarchar(4000)
);
GO

-- Type 2.
CREATE TABLE ImageSlide (
    ARObjectID bigint NOT NULL PRIMARY KEY REFERENCES ARObject(ID) ON DELETE CASCADE,
    LinkUrl nvarchar(500),
    Time int,
    Transition tinyint,
    MusicUrl nvarchar(500),
    MusicVolume float
);
GO

CREATE TABLE ImageSlideItem (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    ARObjectID bigint NOT NULL REFERENCES ARObject(ID) ON DELETE CASCADE,
    ImageUrl nvarchar(500) NOT NULL,
    Title nvarchar(200) NOT NULL,
    LinkUrl nvarchar(500),
    Description nvarchar(4000),
    [References] nvarchar(4000)
);
GO

-- Type 3.
CREATE TABLE Asset3D (
    ARObjectID bigint NOT NULL PRIMARY KEY REFERENCES ARObject(ID) ON DELETE CASCADE,
    Url nvarchar(500) NOT NULL,
    AssetName nvarchar(200) NOT NULL,
    Version int NOT NULL,
    ImmersionCameraPositionX float,
    ImmersionCameraPositionY float,
    ImmersionCameraPositionZ float,
    ImmersionPhotoSphereUrl nvarchar(500),
    ImmersionAssetScale float,
    ImmersionCameraSpeed float,
    ImmersionCameraBob bit,
    ImmersionSphereScale float,
    ImmersionAssetPositionX float,
    ImmersionAssetPositionY float,
    ImmersionAssetPositionZ float,
    LoadingPosition tinyint
);
GO

-- Type 4. Language and AvailableLanguages hold TextToSpeechLanguage codes, the list joined by ';'.
CREATE TABLE TextToSpeech (
    ARObjectID bigint NOT NULL PRIMARY KEY REFERENCES ARObject(ID) ON DELETE CASCADE,
    Text nvarchar(4000) NOT NULL,
    Language tinyint NOT NULL,
    AvailableLanguages nvarchar(500) NOT NULL,
    Avatar nvarchar(500),
    VoiceGender tinyint,
    Triggers nvarchar(4000)
);
GO

-- Type 5.
CREATE TABLE ContentFeed (
    ARObjectID bigint NOT NULL PRIMARY KEY REFERENCES ARObject(ID) ON DELETE CASCADE,
    FeedUrl nvarchar(500) NOT NULL,
    LinkUrl nvarchar(500),
    ContentWidth int NOT NULL,
    ContentHeight int NOT NULL
);
GO

-- Type 6: only the common columns, and its items.
CREATE TABLE ContactInfo (
    ARObjectID bigint NOT NULL PRIMARY KEY REFERENCES ARObject(ID) ON DELETE CASCADE
);
GO

CREATE TABLE ContactInfoItem (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    ARObjectID bigint NOT NULL REFERENCES ARObject(ID) ON DELETE CASCADE,
    Type tinyint NOT NULL,
    Address nvarchar(500) NOT NULL,
    Subject nvarchar(200),
    Body nvarchar(4000)
);
GO

-- Type 7.
CREATE TABLE WebView (
    ARObjectID bigint NOT NULL PRIMARY KEY REFERENCES ARObject(ID) ON DELETE CASCADE,
    Url nvarchar(500),
    EmbedCode nvarchar(4000),
    IWidth int NOT NULL,
    IHeight int NOT NULL,
    Scale tinyint NOT NULL,
    CheckFBO bit NOT NULL
);
GO

-- Type 8: only the common columns.
CREATE TABLE Holder (
    ARObjectID bigint NOT NULL PRIMARY KEY REFERENCES ARObject(ID) ON DELETE CASCADE
);
GO

-- Type 9.
CREATE TABLE Assistant (
    ARObjectID bigint NOT NULL PRIMARY KEY REFERENCES ARObject(ID) ON DELETE CASCADE,
    AssistantID nvarchar(200) NOT NULL,
    Avatar nvarchar(500),
    Language tinyint NOT NULL,
    VoiceGender tinyint NOT NULL,
    WelcomeMessage bit,
    AvailableLanguages nvarchar(500) NOT NULL,
    VoicePitch float
);
GO

CREATE TABLE ARAction (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    ARObjectID bigint NOT NULL REFERENCES ARObject(ID) ON DELETE CASCADE,
    Type tinyint NOT NULL,
    Interactions int NOT NULL,
    Target nvarchar(500)
);
GO

CREATE PROCEDURE GetARObjects @MarkerID bigint AS
SELECT ID, Type, Width, Height, OffsetX, OffsetY, OffsetZ, RotationX, RotationY, RotationZ, Surface, Immersive,
    ProjectedShadow, CropProjectedShadow, Name, Enabled, Data, ActionsShowDistance, MarkerlessTracking,
    MarkerlessTrackingUpdate, ActivateOnFirstTracking, PlaneManagerMode
FROM ARObject WHERE MarkerID = @MarkerID ORDER BY ID;
GO

CREATE PROCEDURE GetARObject @ID bigint AS
SELECT ID, Type, Width, Height, OffsetX, OffsetY, OffsetZ, RotationX, RotationY, RotationZ, Surface, Immersive,
    ProjectedShadow, CropProjectedShadow, Name, Enabled, Data, ActionsShowDistance, MarkerlessTracking,
    MarkerlessTrackingUpdate, ActivateOnFirstTracking, PlaneManagerMode
FROM ARObject WHERE ID = @ID;
GO

CREATE PROCEDURE InsertVideo @MarkerID bigint, @Url nvarchar(500), @KeyframeUrl nvarchar(500), @KeepAspectRatio bit,
    @Width float, @Height float, @OffsetX float, @OffsetY float, @OffsetZ float,
    @RotationX float, @RotationY float, @RotationZ float, @Surface tinyint, @Immersive tinyint,
    @ProjectedShadow bit, @ChromaKey bit, @ChromaKeyColor nvarchar(50), @ChromaKeyThreshold float,
    @ChromaKeySmoothing float, @AutoPlay bit, @HidePlayIcon bit, @Name nvarchar(200), @Data nvarchar(4000),
    @ActionsShowDistance int, @MarkerlessTracking bit, @MarkerlessTrackingUpdate bit, @CropProjectedShadow bit,
    @ActivateOnFirstTracking bit, @LocalPath nvarchar(500), @PlaneManagerMode tinyint, @Triggers nvarchar(4000),
    @MusicUrl nvarchar(500), @MusicVolume float AS
INSERT INTO ARObject (MarkerID, Type, Width, Height, OffsetX, OffsetY, OffsetZ, RotationX, RotationY, RotationZ,
    Surface, Immersive, ProjectedShadow, CropProjectedShadow, Name, Data, ActionsShowDistance, MarkerlessTracking,
    MarkerlessTrackingUpdate, ActivateOnFirstTracking, PlaneManagerMode)
VALUES (@MarkerID, 1, @Width, @Height, @OffsetX, @OffsetY, @OffsetZ, @RotationX, @RotationY, @RotationZ,
    @Surface, @Immersive, @ProjectedShadow, @CropProjectedShadow, @Name, @Data, @ActionsShowDistance, @MarkerlessTracking,
    @MarkerlessTrackingUpdate, @ActivateOnFirstTracking, @PlaneManagerMode);
SELECT SCOPE_IDENTITY();
INSERT INTO Video (ARObjectID, Url, KeyframeUrl, KeepAspectRatio, ChromaKey, ChromaKeyColor, ChromaKeyThreshold,
    ChromaKeySmoothing, AutoPlay, HidePlayIcon, LocalPath, Triggers, MusicUrl, MusicVolume)
VALUES (SCOPE_IDENTITY(), @Url, @KeyframeUrl, @KeepAspectRatio, @ChromaKey, @ChromaKeyColor, @ChromaKeyThreshold,
    @ChromaKeySmoothing, @AutoPlay, @HidePlayIcon, @LocalPath, @Triggers, @MusicUrl, @MusicVolume);
GO

CREATE PROCEDURE InsertVideoItem @VideoID bigint, @Url nvarchar(500), @LocalPath nvarchar(500), @Title nvarchar(200),
    @Description nvarchar(4000), @References nvarchar(4000) AS
INSERT INTO VideoItem (ARObjectID, Url, LocalPath, Title, Description, [References])
VALUES (@VideoID, @Url, @LocalPath, @Title, @Description, @References);
GO

CREATE PROCEDURE InsertImageSlide @MarkerID bigint, @Width float, @Height float, @OffsetX float, @OffsetY float,
    @OffsetZ float, @RotationX float, @RotationY float, @RotationZ float, @Surface tinyint, @LinkUrl nvarchar(500),
    @Immersive tinyint, @ProjectedShadow bit, @Name nvarchar(200), @Data nvarchar(4000), @ActionsShowDistance int,
    @MarkerlessTracking bit, @MarkerlessTrackingUpdate bit, @CropProjectedShadow bit, @ActivateOnFirstTracking bit,
    @PlaneManagerMode tinyint, @Time int, @Transition tinyint, @MusicUrl nvarchar(500), @MusicVolume float AS
INSERT INTO ARObject (MarkerID, Type, Width, Height, OffsetX, OffsetY, OffsetZ, RotationX, RotationY, RotationZ,
    Surface, Immersive, ProjectedShadow, CropProjectedShadow, Name, Data, ActionsShowDistance, MarkerlessTracking,
    MarkerlessTrackingUpdate, ActivateOnFirstTracking, PlaneManagerMode)
VALUES (@MarkerID, 2, @Width, @Height, @OffsetX, @OffsetY, @OffsetZ, @RotationX, @RotationY, @RotationZ,
    @Surface, @Immersive, @ProjectedShadow, @CropProjectedShadow, @Name, @Data, @ActionsShowDistance, @MarkerlessTracking,
    @MarkerlessTrackingUpdate, @ActivateOnFirstTracking, @PlaneManagerMode);
SELECT SCOPE_IDENTITY();
INSERT INTO ImageSlide (ARObjectID, LinkUrl, Time, Transition, MusicUrl, MusicVolume)
VALUES (SCOPE_IDENTITY(), @LinkUrl, @Time, @Transition, @MusicUrl, @MusicVolume);
GO

CREATE PROCEDURE InsertImageSlideItem @ImageSlideID bigint, @ImageUrl nvarchar(500), @Title nvarchar(200),
    @LinkUrl nvarchar(500), @Description nvarchar(4000), @References nvarchar(4000) AS
INSERT INTO ImageSlideItem (ARObjectID, ImageUrl, Title, LinkUrl, Description, [References])
VALUES (@ImageSlideID, @ImageUrl, @Title, @LinkUrl, @Description, @References);
GO

CREATE PROCEDURE InsertAsset3D @MarkerID bigint, @Url nvarchar(500), @Width float, @AssetName nvarchar(200),
    @Version int, @OffsetX float, @OffsetY float, @OffsetZ float, @RotationX float, @RotationY float,
    @RotationZ float, @Immersive tinyint, @ImmersionCameraPositionX float, @ImmersionCameraPositionY float,
    @ImmersionCameraPositionZ float, @ImmersionPhotoSphereUrl nvarchar(500), @ImmersionAssetScale float,
    @ImmersionCameraSpeed float, @ImmersionCameraBob bit, @ImmersionSphereScale float,
    @ImmersionAssetPositionX float, @ImmersionAssetPositionY float, @ImmersionAssetPositionZ float,
    @ProjectedShadow bit, @ActivateOnFirstTracking bit, @Name nvarchar(200), @LoadingPosition tinyint,
    @Data nvarchar(4000), @ActionsShowDistance int, @MarkerlessTracking bit, @MarkerlessTrackingUpdate bit,
    @CropProjectedShadow bit, @PlaneManagerMode tinyint AS
INSERT INTO ARObject (MarkerID, Type, Width, OffsetX, OffsetY, OffsetZ, RotationX, RotationY, RotationZ,
    Immersive, ProjectedShadow, CropProjectedShadow, Name, Data, ActionsShowDistance, MarkerlessTracking,
    MarkerlessTrackingUpdate, ActivateOnFirstTracking, PlaneManagerMode)
VALUES (@MarkerID, 3, @Width, @OffsetX, @OffsetY, @OffsetZ, @RotationX, @RotationY, @RotationZ,
    @Immersive, @ProjectedShadow, @CropProjectedShadow, @Name, @Data, @ActionsShowDistance, @MarkerlessTracking,
    @MarkerlessTrackingUpdate, @ActivateOnFirstTracking, @PlaneManagerMode);
SELECT SCOPE_IDENTITY();
INSERT INTO Asset3D (ARObjectID, Url, AssetName, Version, ImmersionCameraPositionX, ImmersionCameraPositionY,
    ImmersionCameraPositionZ, ImmersionPhotoSphereUrl, ImmersionAssetScale, ImmersionCameraSpeed, ImmersionCameraBob,
    ImmersionSphereScale, ImmersionAssetPositionX, ImmersionAssetPositionY, ImmersionAssetPositionZ, LoadingPosition)
VALUES (SCOPE_IDENTITY(), @Url, @AssetName, @Version, @ImmersionCameraPositionX, @ImmersionCameraPositionY,
    @ImmersionCameraPositionZ, @ImmersionPhotoSphereUrl, @ImmersionAssetScale, @ImmersionCameraSpeed, @ImmersionCameraBob,
    @ImmersionSphereScale, @ImmersionAssetPositionX, @ImmersionAssetPositionY, @ImmersionAssetPositionZ, @LoadingPosition);
GO

CREATE PROCEDURE InsertTextToSpeech @MarkerID bigint, @Text nvarchar(4000), @Language tinyint,
    @AvailableLanguages nvarchar(500), @Width float, @OffsetX float, @OffsetY float, @OffsetZ float,
    @RotationX float, @RotationY float, @RotationZ float, @Surface tinyint, @ProjectedShadow bit,
    @Name nvarchar(200), @Data nvarchar(4000), @ActionsShowDistance int, @MarkerlessTracking bit,
    @MarkerlessTrackingUpdate bit, @CropProjectedShadow bit, @Avatar nvarchar(500), @VoiceGender tinyint,
    @PlaneManagerMode tinyint, @Triggers nvarchar(4000) AS
INSERT INTO ARObject (MarkerID, Type, Width, OffsetX, OffsetY, OffsetZ, RotationX, RotationY, RotationZ,
    Surface, ProjectedShadow, CropProjectedShadow, Name, Data, ActionsShowDistance, MarkerlessTracking,
    MarkerlessTrackingUpdate, PlaneManagerMode)
VALUES (@MarkerID, 4, @Width, @OffsetX, @OffsetY, @OffsetZ, @RotationX, @RotationY, @RotationZ,
    @Surface, @ProjectedShadow, @CropProjectedShadow, @Name, @Data, @ActionsShowDistance, @MarkerlessTracking,
    @MarkerlessTrackingUpdate, @PlaneManagerMode);
SELECT SCOPE_IDENTITY();
INSERT INTO TextToSpeech (ARObjectID, Text, Language, AvailableLanguages, Avatar, VoiceGender, Triggers)
VALUES (SCOPE_IDENTITY(), @Text, @Language, @AvailableLanguages, @Avatar, @VoiceGender, @Triggers);
GO

CREATE PROCEDURE InsertContentFeed @MarkerID bigint, @FeedUrl nvarchar(500), @LinkUrl nvarchar(500),
    @ContentWidth int, @ContentHeight int, @Width float, @Height float, @OffsetX float, @OffsetY float,
    @OffsetZ float, @RotationX float, @RotationY float, @RotationZ float, @Surface tinyint, @ProjectedShadow bit,
    @Name nvarchar(200), @ActionsShowDistance int, @MarkerlessTracking bit, @MarkerlessTrackingUpdate bit,
    @CropProjectedShadow bit, @PlaneManagerMode tinyint AS
INSERT INTO ARObject (MarkerID, Type, Width, Height, OffsetX, OffsetY, OffsetZ, RotationX, RotationY, RotationZ,
    Surface, ProjectedShadow, CropProjectedShadow, Name, ActionsShowDistance, MarkerlessTracking,
    MarkerlessTrackingUpdate, PlaneManagerMode)
VALUES (@MarkerID, 5, @Width, @Height, @OffsetX, @OffsetY, @OffsetZ, @RotationX, @RotationY, @RotationZ,
    @Surface, @ProjectedShadow, @CropProjectedShadow, @Name, @ActionsShowDistance, @MarkerlessTracking,
    @MarkerlessTrackingUpdate, @PlaneManagerMode);
SELECT SCOPE_IDENTITY();
INSERT INTO ContentFeed (ARObjectID, FeedUrl, LinkUrl, ContentWidth, ContentHeight)
VALUES (SCOPE_IDENTITY(), @FeedUrl, @LinkUrl, @ContentWidth, @ContentHeight);
GO

CREATE PROCEDURE InsertContactInfo @MarkerID bigint, @Width float, @Height float, @OffsetX float, @OffsetY float,
    @OffsetZ float, @RotationX float, @RotationY float, @RotationZ float, @Surface tinyint, @ProjectedShadow bit,
    @Name nvarchar(200), @Data nvarchar(4000), @ActionsShowDistance int, @MarkerlessTracking bit,
    @MarkerlessTrackingUpdate bit, @CropProjectedShadow bit, @PlaneManagerMode tinyint AS
INSERT INTO ARObject (MarkerID, Type, Width, Height, OffsetX, OffsetY, OffsetZ, RotationX, RotationY, RotationZ,
    Surface, ProjectedShadow, CropProjectedShadow, Name, Data, ActionsShowDistance, MarkerlessTracking,
    MarkerlessTrackingUpdate, PlaneManagerMode)
VALUES (@MarkerID, 6, @Width, @Height, @OffsetX, @OffsetY, @OffsetZ, @RotationX, @RotationY, @RotationZ,
    @Surface, @ProjectedShadow, @CropProjectedShadow, @Name, @Data, @ActionsShowDistance, @MarkerlessTracking,
    @MarkerlessTrackingUpdate, @PlaneManagerMode);
SELECT SCOPE_IDENTITY();
INSERT INTO ContactInfo (ARObjectID) VALUES (SCOPE_IDENTITY());
GO

CREATE PROCEDURE InsertContactInfoItem @ContactInfoID bigint, @Type tinyint, @Address nvarchar(500),
    @Subject nvarchar(200), @Body nvarchar(4000) AS
INSERT INTO ContactInfoItem (ARObjectID, Type, Address, Subject, Body)
VALUES (@ContactInfoID, @Type, @Address, @Subject, @Body);
GO

CREATE PROCEDURE InsertWebView @MarkerID bigint, @Url nvarchar(500), @EmbedCode nvarchar(4000), @IWidth int,
    @IHeight int, @Scale tinyint, @CheckFBO bit, @Width float, @Height float, @OffsetX float, @OffsetY float,
    @OffsetZ float, @RotationX float, @RotationY float, @RotationZ float, @Surface tinyint, @ProjectedShadow bit,
    @Name nvarchar(200), @Data nvarchar(4000), @ActionsShowDistance int, @MarkerlessTracking bit,
    @MarkerlessTrackingUpdate bit, @CropProjectedShadow bit, @PlaneManagerMode tinyint AS
INSERT INTO ARObject (MarkerID, Type, Width, Height, OffsetX, OffsetY, OffsetZ, RotationX, RotationY, RotationZ,
    Surface, ProjectedShadow, CropProjectedShadow, Name, Data, ActionsShowDistance, MarkerlessTracking,
    MarkerlessTrackingUpdate, PlaneManagerMode)
VALUES (@MarkerID, 7, @Width, @Height, @OffsetX, @OffsetY, @OffsetZ, @RotationX, @RotationY, @RotationZ,
    @Surface, @ProjectedShadow, @CropProjectedShadow, @Name, @Data, @ActionsShowDistance, @MarkerlessTracking,
    @MarkerlessTrackingUpdate, @PlaneManagerMode);
SELECT SCOPE_IDENTITY();
INSERT INTO WebView (ARObjectID, Url, EmbedCode, IWidth, IHeight, Scale, CheckFBO)
VALUES (SCOPE_IDENTITY(), @Url, @EmbedCode, @IWidth, @IHeight, @Scale, @CheckFBO);
GO

CREATE PROCEDURE InsertHolder @MarkerID bigint, @Width float, @Height float, @OffsetX float, @OffsetY float,
    @OffsetZ float, @RotationX float, @RotationY float, @RotationZ float, @Surface tinyint, @Name nvarchar(200),
    @Data nvarchar(4000), @ActionsShowDistance int, @MarkerlessTracking bit, @MarkerlessTrackingUpdate bit AS
INSERT INTO ARObject (MarkerID, Type, Width, Height, OffsetX, OffsetY, OffsetZ, RotationX, RotationY, RotationZ,
    Surface, Name, Data, ActionsShowDistance, MarkerlessTracking, MarkerlessTrackingUpdate)
VALUES (@MarkerID, 8, @Width, @Height, @OffsetX, @OffsetY, @OffsetZ, @RotationX, @RotationY, @RotationZ,
    @Surface, @Name, @Data, @ActionsShowDistance, @MarkerlessTracking, @MarkerlessTrackingUpdate);
SELECT SCOPE_IDENTITY();
INSERT INTO Holder (ARObjectID) VALUES (SCOPE_IDENTITY());
GO

CREATE PROCEDURE InsertAssistant @MarkerID bigint, @Width float, @OffsetX float, @OffsetY float, @OffsetZ float,
    @RotationX float, @RotationY float, @RotationZ float, @Name nvarchar(200), @Data nvarchar(4000),
    @AssistantID nvarchar(200), @Avatar nvarchar(500), @Language tinyint, @VoiceGender tinyint, @WelcomeMessage bit,
    @AvailableLanguages nvarchar(500), @VoicePitch float AS
INSERT INTO ARObject (MarkerID, Type, Width, OffsetX, OffsetY, OffsetZ, RotationX, RotationY, RotationZ, Name, Data)
VALUES (@MarkerID, 9, @Width, @OffsetX, @OffsetY, @OffsetZ, @RotationX, @RotationY, @RotationZ, @Name, @Data);
SELECT SCOPE_IDENTITY();
INSERT INTO Assistant (ARObjectID, AssistantID, Avatar, Language, VoiceGender, WelcomeMessage, AvailableLanguages, VoicePitch)
VALUES (SCOPE_IDENTITY(), @AssistantID, @Avatar, @Language, @VoiceGender, @WelcomeMessage, @AvailableLanguages, @VoicePitch);
GO

CREATE PROCEDURE InsertAction @ARObjectID bigint, @Type tinyint, @Interactions int, @Target nvarchar(500) AS
INSERT INTO ARAction (ARObjectID, Type, Interactions, Target) VALUES (@ARObjectID, @Type, @Interactions, @Target);
GO

CREATE PROCEDURE GetARObjectVideo @ID bigint AS
SELECT ARObjectID AS ID, Url, KeyframeUrl, KeepAspectRatio, ChromaKey, ChromaKeyColor, ChromaKeyThreshold,
    ChromaKeySmoothing, AutoPlay, HidePlayIcon, LocalPath, Triggers, MusicUrl, MusicVolume
FROM Video WHERE ARObjectID = @ID;
GO

CREATE PROCEDURE GetVideoItems @VideoID bigint AS
SELECT ID, Url, LocalPath, Title, Description, [References] FROM VideoItem WHERE ARObjectID = @VideoID ORDER BY ID;
GO

CREATE PROCEDURE GetARObjectImageSlide @ID bigint AS
SELECT ARObjectID AS ID, LinkUrl, Time, Transition, MusicUrl, MusicVolume FROM ImageSlide WHERE ARObjectID = @ID;
GO

CREATE PROCEDURE GetImageSlideItems @ImageSlideID bigint AS
SELECT ID, ImageUrl, Title, LinkUrl, Description, [References] FROM ImageSlideItem
WHERE ARObjectID = @ImageSlideID ORDER BY ID;
GO

CREATE PROCEDURE GetARObjectAsset3D @ID bigint AS
SELECT ARObjectID AS ID, Url, AssetName, Version, ImmersionCameraPositionX, ImmersionCameraPositionY,
    ImmersionCameraPositionZ, ImmersionPhotoSphereUrl, ImmersionAssetScale, ImmersionCameraSpeed, ImmersionCameraBob,
    ImmersionSphereScale, ImmersionAssetPositionX, ImmersionAssetPositionY, ImmersionAssetPositionZ, LoadingPosition
FROM Asset3D WHERE ARObjectID = @ID;
GO

CREATE PROCEDURE GetARObjectTextToSpeech @ID bigint AS
SELECT ARObjectID AS ID, Text, Language, AvailableLanguages, Avatar, VoiceGender, Triggers
FROM TextToSpeech WHERE ARObjectID = @ID;
GO

CREATE PROCEDURE GetARObjectContentFeed @ID bigint AS
SELECT ARObjectID AS ID, FeedUrl, LinkUrl, ContentWidth, ContentHeight FROM ContentFeed WHERE ARObjectID = @ID;
GO

CREATE PROCEDURE GetARObjectContactInfo @ID bigint AS
SELECT ARObjectID AS ID FROM ContactInfo WHERE ARObjectID = @ID;
GO

CREATE PROCEDURE GetContactInfoItems @ContactInfoID bigint AS
SELECT ID, Type, Address, Subject, Body FROM ContactInfoItem WHERE ARObjectID = @ContactInfoID ORDER BY ID;
GO

CREATE PROCEDURE GetARObjectWebView @ID bigint AS
SELECT ARObjectID AS ID, Url, EmbedCode, IWidth, IHeight, Scale, CheckFBO FROM WebView WHERE ARObjectID = @ID;
GO

CREATE PROCEDURE GetARObjectHolder @ID bigint AS
SELECT ARObjectID AS ID FROM Holder WHERE ARObjectID = @ID;
GO

CREATE PROCEDURE GetARObjectAssistant @ID bigint AS
SELECT ARObjectID AS ID, AssistantID, Avatar, Language, VoiceGender, WelcomeMessage, AvailableLanguages, VoicePitch
FROM Assistant WHERE ARObjectID = @ID;
GO

-- Every assistant with that AssistantID, oldest first; GetAssistantLanguage reads the first.
CREATE PROCEDURE GetAssistantByAssistantID @AssistantID nvarchar(200) AS
SELECT ARObjectID AS ID, AssistantID, Avatar, Language, VoiceGender, WelcomeMessage, AvailableLanguages, VoicePitch
FROM Assistant WHERE AssistantID = @AssistantID ORDER BY ARObjectID;
GO

CREATE PROCEDURE GetARObjectActions @ARObjectID bigint AS
SELECT Type, Interactions, Target FROM ARAction WHERE ARObjectID = @ARObjectID ORDER BY ID;
GO

CREATE PROCEDURE UpdateARObjectStatus @ID bigint, @Enabled bit AS
UPDATE ARObject SET Enabled = @Enabled WHERE ID = @ID;
GO

CREATE PROCEDURE DeleteARObject @ID bigint AS
DELETE FROM ARObject WHERE ID = @ID;
GO

CREATE PROCEDURE DeleteARObjects @MarkerID bigint AS
DELETE FROM ARObject WHERE MarkerID = @MarkerID;
GO

-- Counts one interaction on the object's actions of that type; an object without one is left as it is.
CREATE PROCEDURE AddActionInteraction @ARObjectID bigint, @Type tinyint AS
UPDATE ARAction SET Interactions = Interactions + 1 WHERE ARObjectID = @ARObjectID AND Type = @Type;
GO
