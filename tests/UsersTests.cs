/*
 * Runs Users against the shared database of DatabaseFixture, covering users and their credentials,
 * plans, plans given to users with their advertising, advertising rotation and device
 * registrations. Rows from other tests stay in the database, so each test tags names, emails and
 * logins with a fresh GUID, or picks a random high ID, and filters its reads by these. Lookups
 * that find nothing return an object whose ID is 0 rather than null. The tests use that to check
 * deletes and refusals.
 */
using System;
using System.Linq;
using SysUsers;
using TorveNia;

/// <summary>
/// Classes in the same xUnit collection share its fixture and do not run in parallel, and the
/// before and after count of device registrations relies on that.
/// </summary>
[Collection("Database")]
public class UsersTests
{
    readonly Users _Users;

    public UsersTests(DatabaseFixture db)
    {
        // Each test instance builds its own Users on the fixture's connection string.
        _Users = new Users(db.ConnectionString, DBTipo.MSSQL);
    }

    static string Tag()
    {
        // The N format gives 32 hex digits with no hyphens, so the tag fits inside emails and
        // logins, and its first 12 characters serve as a mobile number.
        return Guid.NewGuid().ToString("N");
    }

    User RegisterUser()
    {
        string tag = Tag();
        User user = new User();
        user.Person.Name = "Name " + tag;
        user.Person.Email = tag + "@example.com";
        user.Person.Mobile = tag.Substring(0, 12);
        user.Person.BirthDate = new DateTime(1990, 4, 5);
        user.Person.Enabled = true;
        user.Credentials = new Credentials { UserName = "login" + tag, Password = "secret" };
        user.Company = "Company " + tag;
        user.Referrer = "Referrer " + tag;
        // InsertUser returns the new user's ID. The plain password goes in here, while
        // AuthenticateUser later takes it after EncryptMD5.
        user.Person.ID = _Users.InsertUser(user, false);
        return user;
    }

    static Plan NewPlan(long first)
    {
        // Each limit is first plus its own offset, so swapped columns would show up. With first 1,
        // MaxProductCount is 1 and MaxProjects is 2, running up to ContentFeedMaxQuality at 10.
        return new Plan
        {
            Name = "Plan " + Tag(), Interval = PlanIntervalType.Monthly, MaxProductCount = first, MaxProjects = first + 1,
            MaxProducts = first + 2, MaxMarkersPerProduct = first + 3, MaxImageSize = first + 4, MaxVideoSize = first + 5,
            MaxAsset3DSize = first + 6, MaxWorkspaceSize = first + 7, MaxTTSChars = first + 8, Price = 9.5,
            ChangeScope = true, DevicesLocations = true, ContentFeedMaxQuality = first + 9, ProductFX = true,
            Immersion = true, ProximityMarketing = true
        };
    }

    Plan InsertPlan(long first)
    {
        Plan plan = NewPlan(first);
        _Users.InsertPlan(plan);
        // The plan's ID is not taken from InsertPlan. It is found by the plan's unique name in
        // GetPlans.
        plan.ID = _Users.GetPlans().Single(p => p.Name == plan.Name).ID;
        return plan;
    }

    static void AssertPlan(Plan expected, Plan actual)
    {
        // Compares every public property of Plan by reflection, ID included. A UserPlan is
        // therefore compared on its Plan properties only, and a new Plan property is checked with
        // no change here.
        foreach (var property in typeof(Plan).GetProperties())
        {
            Assert.Equal(property.GetValue(expected), property.GetValue(actual));
        }
    }

    Advertising NewAdvertising(AdvertisingType type, long userPlanID, double startingCount)
    {
        // StartingCount is also where Count starts, as the advertising test reads back.
        return new Advertising
        {
            Name = "Ad " + Tag(), UserPlanID = userPlanID, Type = type, Url = "http://127.0.0.1/ad.png",
            LinkUrl = "http://127.0.0.1/", Weight = 1.5, StartingCount = startingCount,
            StartingDate = new DateTime(2020, 1, 2, 3, 4, 5), Enabled = true
        };
    }

    [Fact]
    public void RegisteredUserIsFoundByIDLoginEmailAndFiltersAndItsEmailIsUnique()
    {
        User user = RegisterUser();
        long id = user.Person.ID;

        User read = _Users.GetUser(id);
        Assert.Equal(user.Person.Name, read.Person.Name);
        Assert.Equal(user.Person.Email, read.Person.Email);
        Assert.Equal(user.Person.Mobile, read.Person.Mobile);
        Assert.Equal(user.Person.BirthDate, read.Person.BirthDate);
        Assert.Equal(user.Credentials.UserName, read.Credentials.UserName);
        Assert.True(read.Credentials.Enabled);
        Assert.Equal(user.Company, read.Company);
        Assert.Equal(user.Referrer, read.Referrer);
        // A freshly registered user has type Unknown and no plan, which reads as plan ID 0.
        Assert.Equal(UserType.Unknown, read.Type);
        Assert.Equal(0, read.Plan.ID);

        // Login lookup ignores letter case, so the upper-cased login still finds the user.
        Assert.Equal(id, _Users.GetUser(user.Credentials.UserName.ToUpperInvariant()).Person.ID);
        Assert.Equal(id, _Users.GetUserByEmail(user.Person.Email).Person.ID);
        // GetUsers filters by email or by mobile when the other is null. The right email combined
        // with a wrong mobile finds nothing.
        Assert.Equal(id, _Users.GetUsers(UserType.Unknown, user.Person.Email, null, 0).Single().Person.ID);
        Assert.Equal(id, _Users.GetUsers(UserType.Unknown, null, user.Person.Mobile, 0).Single().Person.ID);
        Assert.Empty(_Users.GetUsers(UserType.Unknown, user.Person.Email, "0", 0));

        // A second user with the same email, in capitals, is refused.
        user.Credentials.UserName = "other" + Tag();
        // The login is new and the email differs from the stored one only in case, so the refusal
        // comes from the email.
        user.Person.Email = user.Person.Email.ToUpperInvariant();
        Assert.Throws<Exception>(() => _Users.InsertUser(user, false));
        // The refused user was not stored, so its new login finds nothing and reads as ID 0.
        Assert.Equal(0, _Users.GetUser(user.Credentials.UserName).Person.ID);
    }

    [Fact]
    public void AuthenticateUserTakesTheEncryptedPassword()
    {
        User user = RegisterUser();
        string login = user.Credentials.UserName;

        // AuthenticateUser takes the password already passed through EncryptMD5, and a wrong
        // password gives a user with ID 0.
        Assert.Equal(user.Person.ID, _Users.AuthenticateUser(login, _Users.EncryptMD5("secret")).Person.ID);
        Assert.Equal(0, _Users.AuthenticateUser(login, _Users.EncryptMD5("wrong")).Person.ID);
    }

    [Fact]
    public void ModifyUserAndItsPassword()
    {
        User user = RegisterUser();
        string login = user.Credentials.UserName;
        user.Person.Name = "Renamed " + Tag();
        // A null mobile is written as null and read back as null, not as an empty string.
        user.Person.Mobile = null;
        user.Person.BirthDate = new DateTime(1985, 6, 7);
        user.Company = "New company";
        user.Credentials.Password = null;
        _Users.ModifyUser(user);

        User read = _Users.GetUser(user.Person.ID);
        Assert.Equal(user.Person.Name, read.Person.Name);
        Assert.Null(read.Person.Mobile);
        Assert.Equal(user.Person.BirthDate, read.Person.BirthDate);
        Assert.Equal("New company", read.Company);
        // No new password keeps the old one.
        Assert.Equal(user.Person.ID, _Users.AuthenticateUser(login, _Users.EncryptMD5("secret")).Person.ID);

        // A new plain password replaces the old one, which then stops authenticating.
        user.Credentials.Password = "second";
        _Users.ModifyUser(user);
        Assert.Equal(0, _Users.AuthenticateUser(login, _Users.EncryptMD5("secret")).Person.ID);
        Assert.Equal(user.Person.ID, _Users.AuthenticateUser(login, _Users.EncryptMD5("second")).Person.ID);

        // Unlike ModifyUser, ModifyUserPassword is given the EncryptMD5 result rather than the
        // plain text.
        _Users.ModifyUserPassword(user.Person.ID, _Users.EncryptMD5("third"));
        Assert.Equal(user.Person.ID, _Users.AuthenticateUser(login, _Users.EncryptMD5("third")).Person.ID);
    }

    [Fact]
    public void EnableUserAndValidateUserEmail()
    {
        User user = RegisterUser();

        // EnableUser switches Credentials.Enabled in both directions.
        _Users.EnableUser(user.Person.ID, false);
        Assert.False(_Users.GetUser(user.Person.ID).Credentials.Enabled);
        _Users.EnableUser(user.Person.ID, true);
        Assert.True(_Users.GetUser(user.Person.ID).Credentials.Enabled);

        // ValidateUserEmail leaves the email itself unchanged.
        _Users.ValidateUserEmail(user.Person.ID);
        Assert.Equal(user.Person.Email, _Users.GetUser(user.Person.ID).Person.Email);
    }

    [Fact]
    public void ModifyUserAdministrativeGivesAPlanWithItsAdvertising()
    {
        User user = RegisterUser();
        Plan plan = InsertPlan(1);
        // The ad is tied to the plan by UserPlanID, and that is how it later shows up in the
        // user's plan.
        Advertising advertising = NewAdvertising(AdvertisingType.Product, plan.ID, 0);
        _Users.InsertAdvertising(advertising);
        user.Type = UserType.Premium;
        // Gives the user the plan and the new type in one call. With both flags true, the held
        // plan comes back enabled and read-only.
        _Users.ModifyUserAdministrative(user, true, plan.ID, true);

        UserPlan held = _Users.GetUserPlan(user.Person.ID);
        // The held plan matches the template on every Plan property, ID included.
        AssertPlan(plan, held);
        Assert.True(held.Enabled);
        Assert.True(held.ReadOnly);
        // StartDate is set when the plan is given, so it is checked to be within five minutes of
        // now rather than against an exact value.
        Assert.True(Math.Abs((DateTime.Now - held.StartDate).TotalMinutes) < 5);
        Assert.Equal(advertising.Name, held.Advertisings.Single().Name);

        User read = _Users.GetUser(user.Person.ID);
        Assert.Equal(UserType.Premium, read.Type);
        Assert.Equal(plan.ID, read.Plan.ID);
        string email = user.Person.Email;
        // The first argument filters by type: Premium finds the user and Standard does not.
        Assert.Single(_Users.GetUsers(UserType.Premium, email, null, 0));
        Assert.Empty(_Users.GetUsers(UserType.Standard, email, null, 0));
        // With type Unknown, the last argument filters by the type's number instead, matching
        // Premium and not Administrator.
        Assert.Single(_Users.GetUsers(UserType.Unknown, email, null, (int)UserType.Premium));
        Assert.Empty(_Users.GetUsers(UserType.Unknown, email, null, (int)UserType.Administrator));

        // This second plan has limits starting from 100 and is given with both flags false.
        Plan other = InsertPlan(100);
        user.Type = UserType.Manager;
        _Users.ModifyUserAdministrative(user, false, other.ID, false);
        read = _Users.GetUser(user.Person.ID);
        Assert.Equal(UserType.Manager, read.Type);
        Assert.Equal(other.ID, read.Plan.ID);
        // The switch replaces the plan, which now has the new ID, is disabled, and has none of the
        // first plan's advertising.
        Assert.False(read.Plan.Enabled);
        Assert.Empty(read.Plan.Advertisings);
    }

    [Fact]
    public void PlansInsertUpdateListReadDelete()
    {
        Plan plan = InsertPlan(1);
        // GetPlan returns every field as it was inserted.
        AssertPlan(plan, _Users.GetPlan(plan.ID));

        Plan changed = NewPlan(50);
        changed.ID = plan.ID;
        changed.Interval = PlanIntervalType.Weekly;
        changed.Price = 12.25;
        changed.ChangeScope = false;
        // NewPlan leaves ChangeAds and ProductNotifications false, so turning them on checks that
        // UpdatePlan writes those columns too.
        changed.ChangeAds = true;
        changed.ProductNotifications = true;
        changed.ProximityMarketing = false;
        _Users.UpdatePlan(changed);
        AssertPlan(changed, _Users.GetPlan(plan.ID));

        _Users.DeletePlan(plan.ID);
        // A deleted plan reads back with ID 0 and is gone from GetPlans.
        Assert.Equal(0, _Users.GetPlan(plan.ID).ID);
        Assert.DoesNotContain(_Users.GetPlans(), p => p.ID == plan.ID);
    }

    [Fact]
    public void AdvertisingInsertUpdateReadListDelete()
    {
        // A random ID between 2^40 and 2^50 keeps this test's advertising apart from other tests'
        // advertising, so the Single and Empty checks on it hold.
        long userPlanID = Random.Shared.NextInt64(1L << 40, 1L << 50);
        Advertising advertising = NewAdvertising(AdvertisingType.StartApp, userPlanID, 3);
        _Users.InsertAdvertising(advertising);

        Advertising read = _Users.GetUserPlanAdvertisings(userPlanID).Single();
        Assert.Equal(advertising.Name, read.Name);
        Assert.Equal(AdvertisingType.StartApp, read.Type);
        Assert.Equal(advertising.Url, read.Url);
        Assert.Equal(advertising.LinkUrl, read.LinkUrl);
        Assert.Equal(1.5, read.Weight);
        Assert.Equal(3, read.StartingCount);
        // Count starts at StartingCount, which is 3 here.
        Assert.Equal(3, read.Count);
        Assert.Equal(advertising.StartingDate, read.StartingDate);
        Assert.True(read.Enabled);
        Assert.Contains(_Users.GetAdvertisings(AdvertisingType.StartApp), a => a.ID == read.ID);
        // GetAdvertisings filters by type, so the same ad is missing from the Product list.
        Assert.DoesNotContain(_Users.GetAdvertisings(AdvertisingType.Product), a => a.ID == read.ID);

        read.Name = "Changed " + Tag();
        read.Type = AdvertisingType.Product;
        read.Weight = 2;
        read.Enabled = false;
        // UpdateAdvertising writes name, type, weight and enabled, and leaves UserPlanID as it
        // was.
        _Users.UpdateAdvertising(read);
        Advertising changed = _Users.GetAdvertising(read.ID);
        Assert.Equal(read.Name, changed.Name);
        Assert.Equal(AdvertisingType.Product, changed.Type);
        Assert.Equal(2, changed.Weight);
        Assert.False(changed.Enabled);
        Assert.Equal(userPlanID, changed.UserPlanID);

        _Users.DeleteAdvertising(read.ID);
        // After the delete, the ad reads back with ID 0 and its plan lists no advertising.
        Assert.Equal(0, _Users.GetAdvertising(read.ID).ID);
        Assert.Empty(_Users.GetUserPlanAdvertisings(userPlanID));
    }

    [Fact]
    public void NextAdvertisingTakesTheLeastShownEnabledStartedAdOfItsType()
    {
        long userPlanID = Random.Shared.NextInt64(1L << 40, 1L << 50);
        // Starting counts far below zero put these ads ahead of any other Product ad in the shared
        // database. The disabled, not yet started and StartApp ads start even lower, yet none of
        // them may be picked.
        Advertising first = NewAdvertising(AdvertisingType.Product, userPlanID, -1e12);
        Advertising second = NewAdvertising(AdvertisingType.Product, userPlanID, -1e12 + 0.5);
        Advertising disabled = NewAdvertising(AdvertisingType.Product, userPlanID, -2e12);
        disabled.Enabled = false;
        Advertising notStarted = NewAdvertising(AdvertisingType.Product, userPlanID, -2e12);
        notStarted.StartingDate = DateTime.Now.AddDays(2);
        Advertising otherType = NewAdvertising(AdvertisingType.StartApp, userPlanID, -2e12);
        foreach (Advertising advertising in new[] { first, second, disabled, notStarted, otherType })
        {
            _Users.InsertAdvertising(advertising);
        }

        // Each pick takes the lowest Count and adds 1. First goes from -1e12 to -1e12+1, so
        // second, at -1e12+0.5, is next and rises to -1e12+1.5. First is then picked again and
        // ends at -1e12+2.
        Assert.Equal(first.Name, _Users.GetNextAdvertising(AdvertisingType.Product).Name);
        Assert.Equal(second.Name, _Users.GetNextAdvertising(AdvertisingType.Product).Name);
        Assert.Equal(first.Name, _Users.GetNextAdvertising(AdvertisingType.Product).Name);
        Assert.Equal(-1e12 + 2, _Users.GetUserPlanAdvertisings(userPlanID).Single(a => a.Name == first.Name).Count);
    }

    [Fact]
    public void DeviceRegistrationsInsertListCountDelete()
    {
        // A random product ID keeps this test's registrations apart from others in the shared
        // table.
        long productID = Random.Shared.NextInt64(1L << 40, 1L << 50);
        long countBefore = _Users.GetDevicesRegistrationsCount();
        DeviceRegistration located = new DeviceRegistration
        {
            Date = new DateTime(2024, 5, 6, 7, 8, 9), DeviceID = "device " + Tag(), ProductID = productID,
            Latitude = "40.4168", Longitude = "-3.7038"
        };
        DeviceRegistration unlocated = new DeviceRegistration
        {
            Date = new DateTime(2024, 5, 7), DeviceID = "device " + Tag(), ProductID = productID, Latitude = "", Longitude = ""
        };
        _Users.InsertDeviceRegistration(located);
        _Users.InsertDeviceRegistration(unlocated);

        DeviceRegistration[] full = _Users.GetDevicesRegistrationsPerProduct(productID);
        Assert.Equal(2, full.Length);
        DeviceRegistration read = full.Single(r => r.DeviceID == located.DeviceID);
        Assert.Equal(located.Date, read.Date);
        Assert.Equal(productID, read.ProductID);
        Assert.Equal("40.4168", read.Latitude);
        Assert.Equal("-3.7038", read.Longitude);
        Assert.Null(full.Single(r => r.DeviceID == unlocated.DeviceID).Latitude);

        // GetDevicesRegistrations gives a shorter form that has the date and coordinates but a
        // null DeviceID.
        DeviceRegistration[] all = _Users.GetDevicesRegistrations();
        DeviceRegistration brief = all.Single(r => r.ID == read.ID);
        Assert.Null(brief.DeviceID);
        Assert.Equal(located.Date, brief.Date);
        Assert.Equal("40.4168", brief.Latitude);
        Assert.Equal(2, _Users.GetDevicesRegistrationsPerProductCount(productID));
        // The total grew by exactly the two inserts, which holds only if no other test writes
        // registrations at the same time.
        Assert.Equal(countBefore + 2, _Users.GetDevicesRegistrationsCount());

        // Deleting one registration leaves the product's other registration in place and its count
        // at 1.
        _Users.DeleteDeviceRegistration(located);
        Assert.Equal(unlocated.DeviceID, _Users.GetDevicesRegistrationsPerProduct(productID).Single().DeviceID);
        Assert.Equal(1, _Users.GetDevicesRegistrationsPerProductCount(productID));
    }
}
