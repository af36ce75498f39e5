-- SysUsers: the tables and stored procedures that Users calls (T-SQL; batches end with GO).

CREATE TABLE Users (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    Name nvarchar(200),
    BirthDate datetime,
    Email nvarchar(200),
    Mobile nvarchar(50),
    UserName nvarchar(200),
    Password nvarchar(100),
    Enabled bit NOT NULL,
    EmailValidated bit NOT NULL,
    Company nvarchar(200),
    ReadOnly bit NOT NULL,
    Type int NOT NULL DEFAULT 0,
    Referrer nvarchar(200)
);
GO

CREATE TABLE Plans (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    Name nvarchar(200),
    Interval int NOT NULL,
    MaxProductCount bigint,
    MaxProjects bigint,
    MaxProducts bigint,
    MaxMarkersPerProduct bigint,
    MaxImageSize bigint,
    MaxVideoSize bigint,
    MaxAsset3DSize bigint,
    MaxWorkspaceSize bigint,
    MaxTTSChars bigint,
    Price float,
    ChangeScope bit NOT NULL,
    ChangeAds bit NOT NULL,
    DevicesLocations bit NOT NULL,
    ContentFeedMaxQuality bigint,
    ProductNotifications bit,
    ProductFX bit,
    ProductLocation bit,
    Immersion bit,
    MixedReality bit,
    ProximityMarketing bit
);
GO

CREATE TABLE UserPlans (
    UserID bigint NOT NULL PRIMARY KEY,
    PlanID bigint NOT NULL,
    StartDate datetime NOT NULL
);
GO

CREATE TABLE Advertising (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    Name nvarchar(200),
    UserPlanID bigint NOT NULL,
    Type int NOT NULL,
    Url nvarchar(1000),
    LinkUrl nvarchar(1000),
    Weight float,
    Count float,
    StartingCount float,
    StartingDate datetime NOT NULL,
    Enabled bit
);
GO

CREATE TABLE DeviceRegistration (
    ID bigint IDENTITY(1,1) PRIMARY KEY,
    Date datetime NOT NULL,
    DeviceID nvarchar(200),
    ProductID bigint NOT NULL,
    Latitude nvarchar(50),
    Longitude nvarchar(50)
);
GO

-- ==== Device registrations ====

CREATE PROCEDURE GetDevicesRegistrationsPerProjectCount @ProjectID bigint
AS
SELECT COUNT(*) FROM DeviceRegistration WHERE ProductID IN (SELECT ID FROM Product WHERE ProjectID = @ProjectID);
GO

CREATE PROCEDURE GetDevicesRegistrationsPerProductCount @ProductID bigint
AS
SELECT COUNT(*) FROM DeviceRegistration WHERE ProductID = @ProductID;
GO

CREATE PROCEDURE GetDevicesRegistrationsCount
AS
SELECT COUNT(*) FROM DeviceRegistration;
GO

CREATE PROCEDURE GetDevicesRegistrations
AS
SELECT ID, Date, ProductID, Latitude, Longitude FROM DeviceRegistration;
GO

CREATE PROCEDURE GetDevicesRegistrationsPerProject @ProjectID bigint
AS
SELECT ID, Date, DeviceID, ProductID, Latitude, Longitude FROM DeviceRegistration
WHERE ProductID IN (SELECT ID FROM Product WHERE ProjectID = @ProjectID);
GO

CREATE PROCEDURE GetDevicesRegistrationsPerProduct @ProductID bigint
AS
SELECT ID, Date, DeviceID, ProductID, Latitude, Longitude FROM DeviceRegistration WHERE ProductID = @ProductID;
GO

CREATE PROCEDURE DeleteDeviceRegistration @DeviceID nvarchar(200), @ProductID bigint
AS
DELETE FROM DeviceRegistration WHERE DeviceID = @DeviceID AND ProductID = @ProductID;
GO

CREATE PROCEDURE InsertDeviceRegistration @Date datetime, @DeviceID nvarchar(200), @ProductID bigint,
    @Latitude nvarchar(50), @Longitude nvarchar(50)
AS
INSERT INTO DeviceRegistration (Date, DeviceID, ProductID, Latitude, Longitude)
VALUES (@Date, @DeviceID, @ProductID, @Latitude, @Longitude);
SELECT SCOPE_IDENTITY();
GO

-- ==== Users ====

CREATE PROCEDURE GetUserByCredentials @UserName nvarchar(200), @Password nvarchar(100)
AS
SELECT ID, Name, BirthDate, Email, Mobile, UserName, Enabled, Company, Type, Referrer FROM Users
WHERE UserName = @UserName AND Password = @Password;
GO

CREATE PROCEDURE EnableUser @UserID bigint, @Enabled bit
AS
UPDATE Users SET Enabled = @Enabled WHERE ID = @UserID;
GO

CREATE PROCEDURE ValidateUserEmail @UserID bigint
AS
UPDATE Users SET EmailValidated = 1 WHERE ID = @UserID;
GO

CREATE PROCEDURE ModifyUserPassword @UserID bigint, @Password nvarchar(100)
AS
UPDATE Users SET Password = @Password WHERE ID = @UserID;
GO

CREATE PROCEDURE InsertUser @Name nvarchar(200), @BirthDate datetime, @Email nvarchar(200), @Mobile nvarchar(50),
    @UserName nvarchar(200), @Password nvarchar(100), @Enabled bit, @EmailValidated bit, @Company nvarchar(200),
    @ReadOnly bit, @Referrer nvarchar(200)
AS
INSERT INTO Users (Name, BirthDate, Email, Mobile, UserName, Password, Enabled, EmailValidated, Company, ReadOnly, Referrer)
VALUES (@Name, @BirthDate, @Email, @Mobile, @UserName, @Password, @Enabled, @EmailValidated, @Company, @ReadOnly, @Referrer);
SELECT SCOPE_IDENTITY();
GO

-- A NULL password keeps the stored one.
CREATE PROCEDURE ModifyUser @UserID bigint, @Name nvarchar(200), @Email nvarchar(200), @Password nvarchar(100),
    @BirthDate datetime, @Mobile nvarchar(50), @Company nvarchar(200), @Referrer nvarchar(200)
AS
UPDATE Users SET Name = @Name, Email = @Email, Password = COALESCE(@Password, Password), BirthDate = @BirthDate,
    Mobile = @Mobile, Company = @Company, Referrer = @Referrer
WHERE ID = @UserID;
GO

-- The user's plan keeps its StartDate while the plan stays the same.
CREATE PROCEDURE ModifyUserAdministrative @UserID bigint, @Name nvarchar(200), @Email nvarchar(200),
    @Mobile nvarchar(50), @Enabled bit, @PlanID bigint, @Type int, @ReadOnly bit, @Referrer nvarchar(200)
AS
UPDATE Users SET Name = @Name, Email = @Email, Mobile = @Mobile, Enabled = @Enabled, Type = @Type,
    ReadOnly = @ReadOnly, Referrer = @Referrer
WHERE ID = @UserID;
DELETE FROM UserPlans WHERE UserID = @UserID AND PlanID <> @PlanID;
INSERT INTO UserPlans (UserID, PlanID, StartDate)
SELECT @UserID, @PlanID, GETDATE() WHERE NOT EXISTS (SELECT UserID FROM UserPlans WHERE UserID = @UserID);
GO

CREATE PROCEDURE GetUserByLogin @UserName nvarchar(200)
AS
SELECT ID, Name, BirthDate, Email, Mobile, UserName, Enabled, Company, Type, Referrer FROM Users WHERE UserName = @UserName;
GO

CREATE PROCEDURE GetUserByEmail @Email nvarchar(200)
AS
SELECT ID, Name, BirthDate, Email, Mobile, UserName, Enabled, Company, Type, Referrer FROM Users WHERE Email = @Email;
GO

CREATE PROCEDURE GetUser @UserID bigint
AS
SELECT ID, Name, BirthDate, Email, Mobile, UserName, Enabled, Company, Type, Referrer FROM Users WHERE ID = @UserID;
GO

-- Type 0 and an empty email or mobile mean any; TypeStart is the lowest type listed.
CREATE PROCEDURE GetUsers @Type int, @Email nvarchar(200), @Mobile nvarchar(50), @TypeStart int
AS
SELECT ID, Name, BirthDate, Email, Mobile, UserName, Enabled, Company, Type, Referrer FROM Users
WHERE (@Type = 0 OR Type = @Type) AND (@Email = '' OR Email = @Email) AND (@Mobile = '' OR Mobile = @Mobile)
    AND Type >= @TypeStart;
GO

-- ==== Plans ====

CREATE PROCEDURE DeletePlan @PlanID bigint
AS
DELETE FROM Plans WHERE ID = @PlanID;
GO

CREATE PROCEDURE InsertPlan @Name nvarchar(200), @Interval int, @MaxProductCount bigint, @MaxProjects bigint,
    @MaxProducts bigint, @MaxMarkersPerProduct bigint, @MaxImageSize bigint, @MaxVideoSize bigint,
    @MaxAsset3DSize bigint, @MaxWorkspaceSize bigint, @MaxTTSChars bigint, @Price float, @ChangeScope bit,
    @ChangeAds bit, @DevicesLocations bit, @ContentFeedMaxQuality bigint, @ProductNotifications bit,
    @ProductFX bit, @ProductLocation bit, @Immersion bit, @MixedReality bit, @ProximityMarketing bit
AS
INSERT INTO Plans (Name, Interval, MaxProductCount, MaxProjects, MaxProducts, MaxMarkersPerProduct, MaxImageSize,
    MaxVideoSize, MaxAsset3DSize, MaxWorkspaceSize, MaxTTSChars, Price, ChangeScope, ChangeAds, DevicesLocations,
    ContentFeedMaxQuality, ProductNotifications, ProductFX, ProductLocation, Immersion, MixedReality, ProximityMarketing)
VALUES (@Name, @Interval, @MaxProductCount, @MaxProjects, @MaxProducts, @MaxMarkersPerProduct, @MaxImageSize,
    @MaxVideoSize, @MaxAsset3DSize, @MaxWorkspaceSize, @MaxTTSChars, @Price, @ChangeScope, @ChangeAds, @DevicesLocations,
    @ContentFeedMaxQuality, @ProductNotifications, @ProductFX, @ProductLocation, @Immersion, @MixedReality, @ProximityMarketing);
SELECT SCOPE_IDENTITY();
GO

CREATE PROCEDURE UpdatePlan @PlanID bigint, @Name nvarchar(200), @Interval int, @MaxProductCount bigint,
    @MaxProjects bigint, @MaxProducts bigint, @MaxMarkersPerProduct bigint, @MaxImageSize bigint,
    @MaxVideoSize bigint, @MaxAsset3DSize bigint, @MaxWorkspaceSize bigint, @MaxTTSChars bigint, @Price float,
    @ChangeScope bit, @ChangeAds bit, @DevicesLocations bit, @ContentFeedMaxQuality bigint,
    @ProductNotifications bit, @ProductFX bit, @ProductLocation bit, @Immersion bit, @MixedReality bit,
    @ProximityMarketing bit
AS
UPDATE Plans SET Name = @Name, Interval = @Interval, MaxProductCount = @MaxProductCount, MaxProjects = @MaxProjects,
    MaxProducts = @MaxProducts, MaxMarkersPerProduct = @MaxMarkersPerProduct, MaxImageSize = @MaxImageSize,
    MaxVideoSize = @MaxVideoSize, MaxAsset3DSize = @MaxAsset3DSize, MaxWorkspaceSize = @MaxWorkspaceSize,
    MaxTTSChars = @MaxTTSChars, Price = @Price, ChangeScope = @ChangeScope, ChangeAds = @ChangeAds,
    DevicesLocations = @DevicesLocations, ContentFeedMaxQuality = @ContentFeedMaxQuality,
    ProductNotifications = @ProductNotifications, ProductFX = @ProductFX, ProductLocation = @ProductLocation,
    Immersion = @Immersion, MixedReality = @MixedReality, ProximityMarketing = @ProximityMarketing
WHERE ID = @PlanID;
GO

CREATE PROCEDURE GetPlans
AS
SELECT * FROM Plans;
GO

CREATE PROCEDURE GetPlan @PlanID bigint
AS
SELECT * FROM Plans WHERE ID = @PlanID;
GO

-- The held plan's Enabled and ReadOnly are the user's.
CREATE PROCEDURE GetUserPlan @UserID bigint
AS
SELECT Plans.*, UserPlans.StartDate, Users.Enabled, Users.ReadOnly
FROM UserPlans JOIN Plans ON Plans.ID = UserPlans.PlanID JOIN Users ON Users.ID = UserPlans.UserID
WHERE UserPlans.UserID = @UserID;
GO

-- ==== Advertising ====

CREATE PROCEDURE DeleteAdvertising @AdvertisingID bigint
AS
DELETE FROM Advertising WHERE ID = @AdvertisingID;
GO

-- Count starts at StartingCount.
CREATE PROCEDURE InsertAdvertising @Name nvarchar(200), @UserPlanID bigint, @Type int, @Url nvarchar(1000),
    @LinkUrl nvarchar(1000), @Weight float, @StartingCount float, @StartingDate datetime, @Enabled bit
AS
INSERT INTO Advertising (Name, UserPlanID, Type, Url, LinkUrl, Weight, Count, StartingCount, StartingDate, Enabled)
VALUES (@Name, @UserPlanID, @Type, @Url, @LinkUrl, @Weight, @StartingCount, @StartingCount, @StartingDate, @Enabled);
SELECT SCOPE_IDENTITY();
GO

CREATE PROCEDURE UpdateAdvertising @AdvertisingID bigint, @Name nvarchar(200), @Type int, @Url nvarchar(1000),
    @LinkUrl nvarchar(1000), @Weight float, @StartingCount float, @StartingDate datetime, @Enabled bit
AS
UPDATE Advertising SET Name = @Name, Type = @Type, Url = @Url, LinkUrl = @LinkUrl, Weight = @Weight,
    StartingCount = @StartingCount, StartingDate = @StartingDate, Enabled = @Enabled
WHERE ID = @AdvertisingID;
GO

CREATE PROCEDURE GetAdvertising @AdvertisingID bigint
AS
SELECT * FROM Advertising WHERE ID = @AdvertisingID;
GO

CREATE PROCEDURE GetAdvertisings @Type int
AS
SELECT * FROM Advertising WHERE Type = @Type;
GO

-- The next ad of a type: the enabled, started one with the lowest Count (then the highest Weight); showing it adds 1 to its Count.
CREATE PROCEDURE GetNextAdvertising @Type int
AS
SELECT TOP (1) * FROM Advertising WHERE Type = @Type AND Enabled = 1 AND StartingDate <= GETDATE()
ORDER BY Count, Weight DESC, ID;
UPDATE Advertising SET Count = Count + 1 WHERE ID IN (SELECT TOP (1) ID FROM Advertising
    WHERE Type = @Type AND Enabled = 1 AND StartingDate <= GETDATE() ORDER BY Count, Weight DESC, ID);
GO

CREATE PROCEDURE GetUserPlanAdvertisings @UserPlanID bigint
AS
SELECT * FROM Advertising WHERE UserPlanID = @UserPlanID;
GO
