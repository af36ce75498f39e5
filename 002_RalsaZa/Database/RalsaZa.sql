-- RalsaZa: the tables and stored procedures that iReal calls (T-SQL; batches end with GO).

-- ==== Projects, products, notifications and the marker table (part 1) ====


-- ==== end of part 1 ====

-- ==== Marker kinds (part 2) ====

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

-- ==== end of part 2 ====

-- ==== AR objects, items and actions (part 3) ====


-- ==== end of part 3 ====
