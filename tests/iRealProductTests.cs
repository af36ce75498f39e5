/*
 * Checks the iReal calls for projects, products, notifications and answers, and two Users calls,
 * against the shared test database. Each test opens and disposes its own iReal. It isolates its
 * rows with a random user ID and GUID-suffixed names, because the insert calls return no ID.
 * Stored media paths are written relative and are expected back with the Media base URL in front.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using RalsaZa;
using SysUsers;
using TorveNia;

[Collection("Database")]
public class iRealProductTests
{
    /// <summary>
    /// Products read by location are expected to carry a thumbnail URL on the host of this base, as
    /// well as the base itself.
    /// </summary>
    const string Media = "http://localhost/Media/";
    readonly string _ConnectionString;

    public iRealProductTests(DatabaseFixture db)
    {
        _ConnectionString = db.ConnectionString;
    }

    /// <summary>
    /// Each test disposes the instance it opens through a using declaration.
    /// </summary>
    iReal Open()
    {
        return new iReal(_ConnectionString, DBTipo.MSSQL, Media);
    }

    static string Unique(string prefix)
    {
        // The "N" format gives 32 hex digits without hyphens, so names made from the same prefix
        // never collide.
        return prefix + "-" + Guid.NewGuid().ToString("N");
    }

    // A user ID of no registered user, so the products made under it are this test's alone.
    static long NewUserID()
    {
        // The upper bound of NextInt64 is exclusive, so the ID falls in [2^40, 2^50).
        return Random.Shared.NextInt64(1L << 40, 1L << 50);
    }

    // InsertProject and InsertProduct give no ID back: the rows are found again by their unique names.
    static Project NewProject(iReal ireal, long userID)
    {
        string name = Unique("Project");
        ireal.InsertProject(new Project { Name = name, UserID = userID });
        // A limit of 0 returns every match. Single throws if the name finds no row or more than
        // one.
        return ireal.GetProjects(userID, name, 0).Single();
    }

    static Product NewProduct(iReal ireal, long projectID, string name)
    {
        ireal.InsertProduct(FullProduct(projectID, name));
        // Names are matched as search text, and longer names also match, as the referrer test
        // shows. The GUID suffix therefore keeps this lookup to one product.
        return ireal.GetProducts(projectID, name, 0).Single();
    }

    static PostProcessingEffect Effect(bool enabled, string parameters)
    {
        return new PostProcessingEffect { Enabled = enabled, Parameters = parameters };
    }

    /// <summary>
    /// Sets every field the insert writes. Media paths stay relative, so the read-back checks can
    /// expect the base URL added.
    /// </summary>
    static Product FullProduct(long projectID, string name)
    {
        return new Product
        {
            ProjectID = projectID,
            Name = name,
            SimultaneousVideoPlay = true,
            DataSet = new RalsaZa.DataSet { XmlFileUrl = "sets/a.xml", DatFileUrl = "sets/a.dat" },
            Scope = ProductScope.Private,
            Token = "token-1",
            ShowAds = true,
            ImagePortraitUrl = "img/portrait.jpg",
            ImageLandscapeUrl = "img/landscape.jpg",
            Title = "A title",
            Picture = "img/picture.jpg",
            Location = new Location { Latitude = 40.4168f, Longitude = -3.7038f },
            LocationRadius = 75,
            // Bloom, colour correction, tilt shift, chromatic aberration: the order the readers build.
            Effects = new[] { Effect(true, "bloom=1"), Effect(false, "cc=2"), Effect(true, null), Effect(false, null) },
            Searchable = true,
            Description = "A description",
            Instructions = "Point at it",
            Tags = "ar,test",
            Language = TextToSpeechLanguage.Basque,
            GoImmersive = "immersive-1",
            PrintableUrl = "print/marker.pdf"
        };
    }

    [Fact]
    public void ProjectsAreListedUpdatedAndDeletedWithTheirProducts()
    {
        using iReal ireal = Open();
        long user = NewUserID();
        Project first = NewProject(ireal, user);
        Project second = NewProject(ireal, user);
        Product product = NewProduct(ireal, second.ID, Unique("Product"));

        // Ordinal order of the two names is the order GetProjects is expected to list. Both start
        // with "Project-", so the GUID part decides.
        string[] byName = new[] { first.Name, second.Name }.OrderBy(n => n, StringComparer.Ordinal).ToArray();
        Assert.Equal(byName, ireal.GetProjects(user, "", 0).Select(p => p.Name));
        // A limit of 1 keeps only the first project by name.
        Assert.Equal(byName.Take(1), ireal.GetProjects(user, "", 1).Select(p => p.Name));
        // Filtering by the second project's name returns that project with its product list filled
        // in.
        Assert.Equal(new[] { product.ID }, ireal.GetProjects(user, second.Name, 0).Single().Products.Select(p => p.ID));

        Project read = ireal.GetProject(second.ID, "", 0);
        Assert.Equal(second.Name, read.Name);
        Assert.Equal(user, read.UserID);
        // The five-minute window allows for clock differences between the test host and the
        // database.
        Assert.InRange(read.Created, DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));
        // A project that has never been updated has equal Created and Modified times.
        Assert.Equal(read.Created, read.Modified);
        Assert.Equal(product.Name, read.Products.Single().Name);
        // The second argument filters the project's products by name, so a name that matches
        // nothing leaves the list empty.
        Assert.Empty(ireal.GetProject(second.ID, "no such product", 0).Products);

        // A project sent on is read back with the data-contract serializer.
        DataContractSerializer serializer = new DataContractSerializer(typeof(Project));
        MemoryStream stream = new MemoryStream();
        serializer.WriteObject(stream, read);
        stream.Position = 0;
        // The products must survive the serializer round trip along with the project.
        Assert.Equal(product.Name, ((Project)serializer.ReadObject(stream)).Products.Single().Name);

        string renamed = Unique("Renamed");
        // The update carries only ID and Name.
        ireal.UpdateProject(new Project { ID = second.ID, Name = renamed });
        Assert.Equal(renamed, ireal.GetProject(second.ID, "", 0).Name);

        ireal.DeleteProject(second.ID);
        // A deleted project reads back with ID 0, and its products go with it.
        Assert.Equal(0, ireal.GetProject(second.ID, "", 0).ID);
        Assert.Equal(0, ireal.GetProduct(product.ID).ID);
        Assert.Equal(first.ID, ireal.GetProjects(user, "", 0).Single().ID);
    }

    [Fact]
    public void ProductIsReadBackWithEveryFieldAndMediaUnderTheBaseUrl()
    {
        using iReal ireal = Open();
        long user = NewUserID();
        Project project = NewProject(ireal, user);
        string name = Unique("Product");
        // NewProduct's row comes from a list call, so GetProduct is used to check the full single
        // read.
        Product product = ireal.GetProduct(NewProduct(ireal, project.ID, name).ID);

        Assert.Equal(name, product.Name);
        Assert.Equal("A description", product.Description);
        Assert.Equal("Point at it", product.Instructions);
        Assert.Equal("ar,test", product.Tags);
        Assert.Equal(TextToSpeechLanguage.Basque, product.Language);
        Assert.True(product.SimultaneousVideoPlay);
        // A new product has not been counted yet.
        Assert.Equal(0, product.Count);
        // UserID is not set on the product itself. It comes from the project's owner.
        Assert.Equal(user, product.UserID);
        Assert.Equal(Media + "sets/a.xml", product.DataSet.XmlFileUrl);
        Assert.Equal(Media + "sets/a.dat", product.DataSet.DatFileUrl);
        Assert.Equal(ProductScope.Private, product.Scope);
        Assert.Equal("token-1", product.Token);
        Assert.True(product.ShowAds);
        Assert.Empty(product.Markers);
        Assert.Empty(product.Notifications);
        Assert.Equal(Media + "img/portrait.jpg", product.ImagePortraitUrl);
        Assert.Equal(Media + "img/landscape.jpg", product.ImageLandscapeUrl);
        Assert.InRange(product.TimeStamp, DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));
        // FullProduct never sets SmartTerrain, so it reads back false.
        Assert.False(product.SmartTerrain);
        Assert.Equal("A title", product.Title);
        Assert.Equal(Media + "img/picture.jpg", product.Picture);
        Assert.Equal(40.4168f, product.Location.Latitude);
        Assert.Equal(-3.7038f, product.Location.Longitude);
        Assert.Equal(75, product.LocationRadius);
        // FullProduct gives the effects no Type. Each type follows from the effect's position in
        // the array.
        Assert.Equal(new[] { PostProcessingEffectType.Bloom, PostProcessingEffectType.ColorCorrection,
            PostProcessingEffectType.TiltShift, PostProcessingEffectType.ChromaticAberration }, product.Effects.Select(e => e.Type));
        Assert.Equal(new[] { true, false, true, false }, product.Effects.Select(e => e.Enabled));
        Assert.Equal(new[] { "bloom=1", "cc=2", null, null }, product.Effects.Select(e => e.Parameters));
        Assert.True(product.Searchable);
        Assert.Equal("immersive-1", product.GoImmersive);
        Assert.Equal(Media + "print/marker.pdf", product.PrintableUrl);

        // An unknown ID gives an empty product with ID 0 rather than null.
        Assert.Equal(0, ireal.GetProduct(-1).ID);
    }

    [Fact]
    public void UpdateProductRewritesTheFieldsAndStoresEmptyOnesAsNothing()
    {
        using iReal ireal = Open();
        Project project = NewProject(ireal, NewUserID());
        Product product = NewProduct(ireal, project.ID, Unique("Product"));

        Product changed = FullProduct(project.ID, Unique("Changed"));
        changed.ID = product.ID;
        changed.SimultaneousVideoPlay = false;
        changed.ShowAds = false;
        changed.Searchable = false;
        changed.Scope = ProductScope.Public;
        changed.Language = TextToSpeechLanguage.Arabic;
        // Only one of the two data-set files is given.
        changed.DataSet = new RalsaZa.DataSet { XmlFileUrl = "sets/b.xml" };
        // The test expects an empty Token to be stored as nothing and read back as null.
        changed.Token = "";
        changed.Title = null;
        changed.Description = null;
        // A zero latitude together with a non-zero longitude.
        changed.Location = new Location { Latitude = 0, Longitude = 2.5f };
        changed.LocationRadius = 0;
        changed.Effects = new[] { Effect(false, null), Effect(true, "cc=9"), Effect(false, "t"), Effect(true, "ca=1") };
        changed.PrintableUrl = "";
        ireal.UpdateProduct(changed);

        Product read = ireal.GetProduct(product.ID);
        Assert.Equal(changed.Name, read.Name);
        Assert.False(read.SimultaneousVideoPlay);
        Assert.False(read.ShowAds);
        Assert.False(read.Searchable);
        Assert.Equal(ProductScope.Public, read.Scope);
        Assert.Equal(TextToSpeechLanguage.Arabic, read.Language);
        // A data set with one of its two files gives neither.
        Assert.Null(read.DataSet.XmlFileUrl);
        Assert.Null(read.DataSet.DatFileUrl);
        Assert.Null(read.Token);
        Assert.Null(read.Title);
        Assert.Null(read.Description);
        // FullProduct already carries these instructions, so they are rewritten with the same
        // value.
        Assert.Equal("Point at it", read.Instructions);
        // A zero coordinate stores no location, and a zero radius no radius.
        Assert.Equal(0f, read.Location.Longitude);
        Assert.Equal(0, read.LocationRadius);
        // Flags and parameters follow the same four positions as on insert, including "t" on the
        // third effect.
        Assert.Equal(new[] { false, true, false, true }, read.Effects.Select(e => e.Enabled));
        Assert.Equal(new[] { null, "cc=9", "t", "ca=1" }, read.Effects.Select(e => e.Parameters));
        // An empty printable URL also comes back null.
        Assert.Null(read.PrintableUrl);
    }

    [Fact]
    public void MoveProductTakesItToTheOtherProject()
    {
        using iReal ireal = Open();
        long user = NewUserID();
        Project from = NewProject(ireal, user);
        Project to = NewProject(ireal, user);
        Product product = NewProduct(ireal, from.ID, Unique("Product"));
        // The product starts under the project it was inserted in.
        Assert.Equal(from.ID, ireal.GetProduct(product.ID).ProjectID);

        ireal.MoveProduct(product.ID, to.ID);

        Assert.Equal(to.ID, ireal.GetProduct(product.ID).ProjectID);
        // After the move, the old project lists no products.
        Assert.Empty(ireal.GetProducts(from.ID, "", 0));
        Assert.Equal(product.ID, ireal.GetProducts(to.ID, "", 0).Single().ID);
    }

    [Fact]
    public void DeleteProductRemovesItWithItsNotifications()
    {
        using iReal ireal = Open();
        Project project = NewProject(ireal, NewUserID());
        Product product = NewProduct(ireal, project.ID, Unique("Product"));
        Product other = NewProduct(ireal, project.ID, Unique("Other"));
        // The product ID is passed apart from the notification.
        ireal.InsertProductNotification(new ProductNotification { Data = "hello", ExpirationDate = DateTime.Now.AddDays(1) }, product.ID);
        // DateTime.MinValue as the date returns all of the product's notifications.
        long notificationID = ireal.GetProductNotifications(product.ID, DateTime.MinValue).Single().ID;

        ireal.DeleteProduct(product.ID);

        Assert.Equal(0, ireal.GetProduct(product.ID).ID);
        // The product's notification is removed with it.
        Assert.Equal(0, ireal.GetProductNotification(notificationID).ID);
        // The sibling product in the same project is left alone.
        Assert.Equal(other.ID, ireal.GetProducts(project.ID, "", 0).Single().ID);
    }

    [Fact]
    public void GetProductsByNameSearchesEveryUsersProductsByName()
    {
        using iReal ireal = Open();
        string name = Unique("Named");
        Product first = NewProduct(ireal, NewProject(ireal, NewUserID()).ID, name + "-1");
        // The two products belong to different users, so the search must cross users.
        Product second = NewProduct(ireal, NewProject(ireal, NewUserID()).ID, name + "-2");

        // The "-1" product comes before the "-2" product, and a limit of 1 keeps only the first.
        Assert.Equal(new[] { first.ID, second.ID }, ireal.GetProducts(name, 0).Select(p => p.ID));
        Assert.Equal(new[] { first.ID }, ireal.GetProducts(name, 1).Select(p => p.ID));
        Assert.Equal(new[] { second.ID }, ireal.GetProducts(name + "-2", 0).Select(p => p.ID));
        // This search gives the full picture URL under the base, not the thumbnail that the
        // location search gives.
        Assert.Equal(Media + "img/picture.jpg", ireal.GetProducts(name + "-2", 0).Single().Picture);
    }

    [Fact]
    public void GetProductsByReferrerGivesTheProductsOfTheUsersItReferred()
    {
        string referrer = Unique("Referrer");
        long referred;
        using (Users users = new Users(_ConnectionString, DBTipo.MSSQL))
        {
            // The returned ID is used as the owner of the projects below, so their products count
            // as referred by referrer.
            referred = users.InsertUser(new User
            {
                Person = new Person { Name = "Referred", Email = Unique("mail") + "@example.com", Enabled = true },
                Credentials = new Credentials { UserName = Unique("login"), Password = "secret" },
                Company = "Company",
                Referrer = referrer
            }, false);
        }

        using iReal ireal = Open();
        string name = Unique("Referred");
        Product product = NewProduct(ireal, NewProject(ireal, referred).ID, name + "-a");
        NewProduct(ireal, NewProject(ireal, referred).ID, name + "-b");
        // This product belongs to a user with no referrer, so it must not be listed.
        NewProduct(ireal, NewProject(ireal, NewUserID()).ID, name + "-c");

        // Both referred products are returned, in name order.
        Assert.Equal(new[] { name + "-a", name + "-b" }, ireal.GetProductsByReferrer(referrer, "", 0).Select(p => p.Name));
        Assert.Equal(new[] { product.ID }, ireal.GetProductsByReferrer(referrer, name + "-a", 0).Select(p => p.ID));
        // The name filter matches both referred products, and the limit of 1 keeps one of them.
        Assert.Single(ireal.GetProductsByReferrer(referrer, name, 1));
        // A referrer that no user has gives an empty list.
        Assert.Empty(ireal.GetProductsByReferrer(Unique("Nobody"), "", 0));
    }

    [Fact]
    public void GetProductsByLocationGivesShortReadsOfTheProductsWithinTheRadius()
    {
        using iReal ireal = Open();
        Project project = NewProject(ireal, NewUserID());
        Product product = NewProduct(ireal, project.ID, Unique("Located"));
        ireal.InsertProductNotification(new ProductNotification { Data = "hi", ExpirationDate = DateTime.Now.AddDays(1) }, product.ID);
        // About 22 m north of the product, and about 111 m.
        Location near = new Location { Latitude = 40.417f, Longitude = -3.7038f };
        Location far = new Location { Latitude = 40.4178f, Longitude = -3.7038f };

        // The radius is in metres: the point 22 m away lies within 50. Products from other tests
        // may lie nearby, so this one is picked out by ID.
        Product found = ireal.GetProductsByLocation(near, 50, 0).Single(p => p.ID == product.ID);
        // The short read gives a 128 by 128 thumbnail link that wraps the full picture URL.
        Assert.Equal("http://localhost/ResizeImage.aspx?ImagePath=" + Media + "img/picture.jpg&Width=128&Height=128&C=1", found.Picture);
        // The short read leaves notifications out even though one exists.
        Assert.Empty(found.Notifications);
        Assert.Equal(Media + "img/portrait.jpg", found.ImagePortraitUrl);

        // A 10 m radius does not reach 22 m.
        Assert.DoesNotContain(ireal.GetProductsByLocation(near, 10, 0), p => p.ID == product.ID);
        Assert.DoesNotContain(ireal.GetProductsByLocation(far, 50, 0), p => p.ID == product.ID);
        // The point 111 m away is outside a 50 m radius but inside 200 m.
        Assert.Contains(ireal.GetProductsByLocation(far, 200, 0), p => p.ID == product.ID);
    }

    [Fact]
    public void ProductCountCountsUsesAndResetProductsCountClearsTheUsersOnly()
    {
        using iReal ireal = Open();
        long user = NewUserID();
        Product product = NewProduct(ireal, NewProject(ireal, user).ID, Unique("Counted"));
        Product others = NewProduct(ireal, NewProject(ireal, NewUserID()).ID, Unique("Others"));

        // Two uses of the product and one of the other user's product.
        ireal.ProductCount(product.ID);
        ireal.ProductCount(product.ID);
        ireal.ProductCount(others.ID);
        Assert.Equal(2, ireal.GetProduct(product.ID).Count);

        // The reset covers only the products under this user's projects, so the other product
        // keeps its count of 1.
        ireal.ResetProductsCount(user);
        Assert.Equal(0, ireal.GetProduct(product.ID).Count);
        Assert.Equal(1, ireal.GetProduct(others.ID).Count);
    }

    [Fact]
    public void NotificationsAreWrittenReadByDateAndDeleted()
    {
        using iReal ireal = Open();
        Product product = NewProduct(ireal, NewProject(ireal, NewUserID()).ID, Unique("Notified"));
        DateTime expired = DateTime.Today.AddDays(-1);
        // The hour and seconds check that the full time of day survives storage, not just the
        // date.
        DateTime later = DateTime.Today.AddDays(2).AddHours(10).AddSeconds(7);
        ireal.InsertProductNotification(new ProductNotification { Type = ProductNotificationType.Message, Data = "old", ExpirationDate = expired }, product.ID);
        ireal.InsertProductNotification(new ProductNotification { Type = ProductNotificationType.Poll, Data = "poll", ExpirationDate = later }, product.ID);

        // With MinValue the expired notification is listed too, in insertion order.
        Assert.Equal(new[] { "old", "poll" }, ireal.GetProductNotifications(product.ID, DateTime.MinValue).Select(n => n.Data));
        // With the current time, the notification that expired yesterday is left out.
        ProductNotification current = ireal.GetProductNotifications(product.ID, DateTime.Now).Single();
        Assert.Equal("poll", current.Data);
        Assert.Equal(ProductNotificationType.Poll, current.Type);
        Assert.Equal(later, current.ExpirationDate);
        Assert.InRange(current.Date, DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));
        // GetProduct lists only the notification that has not expired.
        Assert.Equal(current.ID, ireal.GetProduct(product.ID).Notifications.Single().ID);

        ireal.UpdateProductNotification(new ProductNotification { ID = current.ID, Type = ProductNotificationType.QuestionYesNo, Data = "yes?", ExpirationDate = later.AddDays(1) });
        ProductNotification updated = ireal.GetProductNotification(current.ID);
        Assert.Equal(ProductNotificationType.QuestionYesNo, updated.Type);
        Assert.Equal("yes?", updated.Data);
        Assert.Equal(later.AddDays(1), updated.ExpirationDate);
        // The update leaves the creation date as it was.
        Assert.Equal(current.Date, updated.Date);

        // Passing the current time deletes only the expired notification and keeps the live one.
        ireal.DeleteProductNotifications(product.ID, DateTime.Now);
        Assert.Equal(new[] { current.ID }, ireal.GetProductNotifications(product.ID, DateTime.MinValue).Select(n => n.ID));
        ireal.DeleteProductNotification(current.ID);
        Assert.Equal(0, ireal.GetProductNotification(current.ID).ID);

        ireal.InsertProductNotification(new ProductNotification { Data = "a", ExpirationDate = later }, product.ID);
        ireal.InsertProductNotification(new ProductNotification { Data = "b", ExpirationDate = expired }, product.ID);
        // With MinValue both the live and the expired notification are removed.
        ireal.DeleteProductNotifications(product.ID, DateTime.MinValue);
        Assert.Empty(ireal.GetProductNotifications(product.ID, DateTime.MinValue));
    }

    [Fact]
    public void NotificationAnswersAreReadBackWithTheirNotification()
    {
        using iReal ireal = Open();
        Product product = NewProduct(ireal, NewProject(ireal, NewUserID()).ID, Unique("Answered"));
        ireal.InsertProductNotification(new ProductNotification { Type = ProductNotificationType.QuestionYesNo, Data = "?", ExpirationDate = DateTime.Now.AddDays(1) }, product.ID);
        long notificationID = ireal.GetProductNotifications(product.ID, DateTime.MinValue).Single().ID;

        // Coordinates are passed and stored as strings.
        ireal.InsertProductNotificationAnswer(notificationID, "yes", "40.41", "-3.70");
        // Both an empty string and null come back as null.
        ireal.InsertProductNotificationAnswer(notificationID, "no", "", null);

        ProductNotificationAnswer[] answers = ireal.GetProductNotificationAnswers(notificationID);
        Assert.Equal(new[] { "yes", "no" }, answers.Select(a => a.Data));
        Assert.Equal(new[] { "40.41", null }, answers.Select(a => a.Latitude));
        Assert.Equal(new[] { "-3.70", null }, answers.Select(a => a.Longitude));
        Assert.InRange(answers[0].Date, DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));
        // The single notification read carries the same answers in the same order.
        Assert.Equal(answers.Select(a => a.ID), ireal.GetProductNotification(notificationID).Answers.Select(a => a.ID));
    }

    [Fact]
    public void DevicesRegistrationsPerProjectCountCountsTheProjectsProducts()
    {
        using iReal ireal = Open();
        long user = NewUserID();
        Project project = NewProject(ireal, user);
        Product first = NewProduct(ireal, project.ID, Unique("Registered"));
        // Both products use the same prefix, and the GUID keeps their names apart.
        Product second = NewProduct(ireal, project.ID, Unique("Registered"));
        Product elsewhere = NewProduct(ireal, NewProject(ireal, user).ID, Unique("Elsewhere"));

        using Users users = new Users(_ConnectionString, DBTipo.MSSQL);
        // Each product gets one registration, including the one under the user's other project.
        foreach (Product product in new[] { first, second, elsewhere })
            users.InsertDeviceRegistration(new DeviceRegistration { Date = DateTime.Now, DeviceID = Unique("device"), ProductID = product.ID, Latitude = "", Longitude = "" });

        // Only the two products under this project are counted.
        Assert.Equal(2, users.GetDevicesRegistrationsPerProjectCount(project.ID));
    }
}
