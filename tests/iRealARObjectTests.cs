/*
 * Stores markers holding AR objects of each kind through iReal.InsertMarker and reads them back
 * through GetMarker, GetARObjects, GetARObject and the per-kind readers, checking which fields
 * survive the round trip. Fill sets every shared field to a value other than its default.
 * AssertCommon is given the words for the fields a kind keeps, and expects Fill's value for those
 * and the default for the rest. Relative paths come back prefixed with Media, while values that
 * already hold a full address come back unchanged. Each marker gets a new product, so reads by
 * product find only that marker.
 */
using System;
using System.Linq;
using RalsaZa;
using TorveNia;

[Collection("Database")]
public class iRealARObjectTests
{
    /// <summary>
    /// Passed to iReal as the prefix it puts in front of stored relative paths.
    /// </summary>
    const string Media = "http://media.test/";
    readonly iReal _Real;

    public iRealARObjectTests(DatabaseFixture db)
    {
        _Real = new iReal(db.ConnectionString, DBTipo.MSSQL, Media);
    }

    /// <summary>A new product and frame marker holding the given AR objects; returns the stored marker.</summary>
    Marker NewMarker(params ARObject[] objects)
    {
        long productID = DatabaseFixture.NewProduct(_Real);
        // The objects are stored with the marker in one InsertMarker call, in the order given, and
        // the readers return them in that order.
        _Real.InsertMarker(new FrameMarker { ProductID = productID, MarkerID = 3, ARObjects = objects });
        // The product is new, so Single finds exactly this marker along with its stored ID.
        return _Real.GetMarkers(productID).Single();
    }

    /// <summary>The single AR object of a new marker, as GetARObjects gives it back.</summary>
    T Stored<T>(T obj) where T : ARObject
    {
        // Assert.IsType fails if the stored object comes back as another kind, and otherwise
        // returns it typed as T.
        return Assert.IsType<T>(_Real.GetARObjects(NewMarker(obj).ID).Single());
    }

    static T Fill<T>(T o) where T : ARObject
    {
        // None of these are default values, so a column that a kind does not store shows up as its
        // default in AssertCommon. Enabled is never set here, yet every object comes back enabled.
        o.Width = 1.5; o.Height = 0.75; o.OffsetX = 0.5; o.OffsetY = -0.25; o.OffsetZ = 2;
        o.RotationX = 90; o.RotationY = 45.5; o.RotationZ = -30;
        o.Surface = SurfaceType.CurvedPlane90; o.Immersive = ImmersiveType.FullScreen;
        o.ProjectedShadow = true; o.CropProjectedShadow = true;
        o.Name = "name " + typeof(T).Name; o.Data = "{\"k\":\"" + typeof(T).Name + "\"}";
        o.ActionsShowDistance = 12; o.MarkerlessTracking = true; o.MarkerlessTrackingUpdate = true;
        o.ActivateOnFirstTracking = true; o.PlaneManagerMode = PlaneManagerModeType.MidAir;
        // Two actions, the second with no Target, whose counts AddActionInteraction later raises.
        o.Actions = new[]
        {
            new ARAction { Type = ARActionType.Like, Interactions = 3, Target = "fb" },
            new ARAction { Type = ARActionType.More, Interactions = 0 },
        };
        return o;
    }

    /// <summary>Checks the common columns: those named in written come back as Fill set them, the others as defaults.</summary>
    static void AssertCommon(ARObject o, string written)
    {
        // True when f is one of the space-separated words. For Assistant's "Data", only Data keeps
        // Fill's value, so Height reads back as 0 and Surface as Plane.
        bool w(string f) => written.Split(' ').Contains(f);
        string kind = o.GetType().Name;
        // Width, offsets, rotations and name survive for every kind, so they are checked without a
        // word.
        Assert.Equal((1.5, 0.5, -0.25, 2.0), (o.Width, o.OffsetX, o.OffsetY, o.OffsetZ));
        Assert.Equal((90.0, 45.5, -30.0), (o.RotationX, o.RotationY, o.RotationZ));
        Assert.Equal("name " + kind, o.Name);
        Assert.True(o.Enabled);
        Assert.Equal(w("Height") ? 0.75 : 0, o.Height);
        Assert.Equal(w("Surface") ? SurfaceType.CurvedPlane90 : SurfaceType.Plane, o.Surface);
        Assert.Equal(w("Immersive") ? ImmersiveType.FullScreen : ImmersiveType.None, o.Immersive);
        Assert.Equal(w("Shadow"), o.ProjectedShadow);
        Assert.Equal(w("Crop"), o.CropProjectedShadow);
        Assert.Equal(w("Data") ? "{\"k\":\"" + kind + "\"}" : null, o.Data);
        // The one word Tracking covers three fields: ActionsShowDistance, MarkerlessTracking and
        // MarkerlessTrackingUpdate.
        Assert.Equal(w("Tracking") ? 12 : 0, o.ActionsShowDistance);
        Assert.Equal(w("Tracking"), o.MarkerlessTracking);
        Assert.Equal(w("Tracking"), o.MarkerlessTrackingUpdate);
        Assert.Equal(w("First"), o.ActivateOnFirstTracking);
        Assert.Equal(w("Plane") ? PlaneManagerModeType.MidAir : PlaneManagerModeType.Any, o.PlaneManagerMode);
        // For every kind, actions keep their order, their counts and a null Target.
        Assert.Equal(new[] { (ARActionType.Like, 3, "fb"), (ARActionType.More, 0, (string)null) },
            o.Actions.Select(a => (a.Type, a.Interactions, a.Target)));
    }

    static Video NewVideo()
    {
        // The triggers differ in position, sync and text, so a swapped column would fail the
        // comparison.
        Video v = Fill(new Video
        {
            Url = "https://cdn.test/clip.mp4", KeyframeUrl = "frames/clip.jpg", KeepAspectRatio = true,
            ChromaKey = true, ChromaKeyColor = "#00FF00", ChromaKeyThreshold = 0.25f, ChromaKeySmoothing = 0.5f,
            AutoPlay = true, HidePlayIcon = true, LocalPath = "/sd/clip.mp4", MusicUrl = "music/song.mp3", MusicVolume = 0.75f,
            Triggers = new[]
            {
                new Trigger { Position = 120, Sync = SyncType.Sentence, Target = "Obj", Message = "Play", Parameter = "x" },
                new Trigger { Position = 300, Sync = SyncType.Time, Target = "Obj", Message = "Stop", Parameter = "y" },
            },
        });
        // The first item has a relative path and a reference. The second has a full address and no
        // local path, title or description, and those stay null.
        v.Items = new[]
        {
            new VideoItem("items/one.mp4", "/sd/one.mp4", "One", "First item")
            {
                References = new[] { new SphereReference { ItemIndexToGo = 1, Title = "Next", RotationX = 10, RotationY = 20, RotationZ = 30 } },
            },
            new VideoItem("http://cdn.test/two.mp4", null),
        };
        return v;
    }

    static ImageSlide NewImageSlide()
    {
        ImageSlide s = Fill(new ImageSlide
        {
            LinkUrl = "http://shop.test/a", Time = 4, Transition = TransitionType.Fade,
            MusicUrl = "music/slides.mp3", MusicVolume = 0.5f,
        });
        s.Items = new[]
        {
            new ImageSlideItem("img/one.png", "One")
            {
                LinkUrl = "http://shop.test/one", Description = "First",
                References = new[]
                {
                    new SphereReference { ItemIndexToGo = 2, Title = "Two", RotationX = 12.7, RotationY = -5, RotationZ = 0 },
                    new SphereReference { ItemIndexToGo = 0, Title = "Back", RotationX = 1, RotationY = 2, RotationZ = 3 },
                },
            },
            new ImageSlideItem("https://cdn.test/two.png", "Two"),
        };
        return s;
    }

    static Asset3D NewAsset3D(ImmersiveType immersive)
    {
        Asset3D a = Fill(new Asset3D
        {
            Url = "models/robot.glb", AssetName = "Robot", Version = 7, LoadingPosition = LoadingPositionType.GUI,
            ImmersionCameraPositionX = 1.5f, ImmersionCameraPositionY = 2.5f, ImmersionCameraPositionZ = -3.5f,
            ImmersionPhotoSphereUrl = "spheres/sky.jpg", ImmersionAssetScale = 0.5f, ImmersionCameraSpeed = 4.25f,
            ImmersionCameraBob = true, ImmersionSphereScale = 8, ImmersionAssetPositionX = 0.25f,
            ImmersionAssetPositionY = -0.75f, ImmersionAssetPositionZ = 6,
        });
        // This is set after Fill because Fill sets FullScreen, and the value chosen here decides
        // whether the immersion values are kept.
        a.Immersive = immersive;
        return a;
    }

    static TextToSpeech NewTextToSpeech()
    {
        TextToSpeech t = Fill(new TextToSpeech
        {
            Avatar = "robot", VoiceGender = TTSVoiceGender.Female,
            AvailableLanguages = new[] { TextToSpeechLanguage.Basque, TextToSpeechLanguage.SpanishLA },
            Triggers = new[] { new Trigger { Position = 5, Sync = SyncType.Sentence, Target = "Arm", Message = "Wave", Parameter = "2" } },
        });
        // Paragraph already exists on a new TextToSpeech, so only its text and language are set.
        // Its language, Catalan, is separate from AvailableLanguages.
        t.Paragraph.Text = "Hello there";
        t.Paragraph.Language = TextToSpeechLanguage.Catalan;
        return t;
    }

    static ContentFeed NewContentFeed()
    {
        return Fill(new ContentFeed { FeedUrl = "http://news.test/rss", LinkUrl = "http://news.test/", ContentWidth = 640, ContentHeight = 480 });
    }

    static ContactInfo NewContactInfo()
    {
        return Fill(new ContactInfo
        {
            Items = new[]
            {
                new ContactInfoItem { Type = ContactInfoType.Email, Address = "info@shop.test", Subject = "Hi", Body = "Hello" },
                new ContactInfoItem { Type = ContactInfoType.Call, Address = "+34600000000" },
            },
        });
    }

    static WebView NewWebView()
    {
        return Fill(new WebView
        {
            Url = "http://page.test/x", EmbedCode = "<b>hi</b>", IWidth = 800, IHeight = 600,
            Scale = WebViewScaleType.YtoZ, CheckFBO = true,
        });
    }

    static Assistant NewAssistant(string assistantID)
    {
        Assistant a = Fill(new Assistant
        {
            AssistantID = assistantID, Avatar = "fox", Language = TextToSpeechLanguage.Czech,
            VoiceGender = TTSVoiceGender.Male, WelcomeMessage = true, VoicePitch = 1.25f,
        });
        // The languages are read back in the order they are added here.
        a.AddAvailableLanguage(TextToSpeechLanguage.Czech);
        a.AddAvailableLanguage(TextToSpeechLanguage.Danish);
        return a;
    }

    [Fact]
    public void InsertMarkerStoresEachOfTheNineKinds()
    {
        // One marker holds all nine kinds. The assistant gets a fresh GUID so lookups by its ID
        // cannot meet another test's assistant.
        Marker marker = NewMarker(NewVideo(), NewImageSlide(), NewAsset3D(ImmersiveType.FullScreen), NewTextToSpeech(),
            NewContentFeed(), NewContactInfo(), NewWebView(), Fill(new Holder()), NewAssistant(Guid.NewGuid().ToString()));
        // The expected kinds, in insertion order. written is indexed the same way.
        Type[] kinds = { typeof(Video), typeof(ImageSlide), typeof(Asset3D), typeof(TextToSpeech), typeof(ContentFeed),
            typeof(ContactInfo), typeof(WebView), typeof(Holder), typeof(Assistant) };
        // Words for the common fields each kind keeps, one entry for each entry of kinds. Asset3D
        // drops Height and Surface, TextToSpeech drops Height, Immersive and First, and
        // ContentFeed drops Immersive, Data and First. Holder keeps four fields and Assistant only
        // Data.
        string[] written =
        {
            "Height Surface Immersive Shadow Crop Data Tracking First Plane",
            "Height Surface Immersive Shadow Crop Data Tracking First Plane",
            "Immersive Shadow Crop Data Tracking First Plane",
            "Surface Shadow Crop Data Tracking Plane",
            "Height Surface Shadow Crop Tracking Plane",
            "Height Surface Shadow Crop Data Tracking Plane",
            "Height Surface Shadow Crop Data Tracking Plane",
            "Height Surface Data Tracking",
            "Data",
        };

        // The marker read and the per-marker read must agree on kinds, order and IDs.
        ARObject[] fromMarker = _Real.GetMarker(marker.ID).ARObjects;
        ARObject[] fromObjects = _Real.GetARObjects(marker.ID);
        Assert.Equal(kinds, fromMarker.Select(o => o.GetType()));
        Assert.Equal(kinds, fromObjects.Select(o => o.GetType()));
        Assert.Equal(fromMarker.Select(o => o.ID), fromObjects.Select(o => o.ID));
        for (int i = 0; i < kinds.Length; i++)
        {
            // GetARObject reads one object by ID and must give the same kind and fields as the
            // list reads.
            ARObject one = _Real.GetARObject(fromObjects[i].ID);
            Assert.IsType(kinds[i], one);
            Assert.Equal(fromObjects[i].ID, one.ID);
            AssertCommon(one, written[i]);
            AssertCommon(fromMarker[i], written[i]);
        }
    }

    [Fact]
    public void VideoComesBackWithItemsTriggersAndChromaKey()
    {
        Video v = Stored(NewVideo());

        Assert.Equal("https://cdn.test/clip.mp4", v.Url);
        // The relative keyframe and music paths gain the Media prefix, while the clip address,
        // already full, does not.
        Assert.Equal(Media + "frames/clip.jpg", v.KeyframeUrl);
        Assert.Equal(Media + "music/song.mp3", v.MusicUrl);
        Assert.Equal((true, true, true, "/sd/clip.mp4", 0.75f), (v.KeepAspectRatio, v.AutoPlay, v.HidePlayIcon, v.LocalPath, v.MusicVolume));
        Assert.Equal((true, "#00FF00", 0.25f, 0.5f), (v.ChromaKey, v.ChromaKeyColor, v.ChromaKeyThreshold, v.ChromaKeySmoothing));
        Assert.Equal(new[] { (120, SyncType.Sentence, "Obj", "Play", "x"), (300, SyncType.Time, "Obj", "Stop", "y") },
            v.Triggers.Select(t => (t.Position, t.Sync, t.Target, t.Message, t.Parameter)));
        // The first item's relative path gains the prefix, but its local path does not.
        Assert.Equal(new[] { (Media + "items/one.mp4", "/sd/one.mp4", "One", "First item"), ("http://cdn.test/two.mp4", null, null, null) },
            v.Items.Select(i => (i.Url, i.LocalPath, i.Title, i.Description)));
        Assert.Equal(new[] { (1, "Next", 10.0, 20.0, 30.0) },
            v.Items[0].References.Select(r => (r.ItemIndexToGo, r.Title, r.RotationX, r.RotationY, r.RotationZ)));
        Assert.Empty(v.Items[1].References);

        Video noTitle = NewVideo();
        // A reference with a null title reads back as an empty string, unlike the item fields,
        // which stay null.
        noTitle.Items[0].References[0].Title = null;
        Assert.Equal("", Stored(noTitle).Items[0].References[0].Title);
    }

    [Fact]
    public void ImageSlideComesBackWithItemsAndReferences()
    {
        ImageSlide s = Stored(NewImageSlide());

        Assert.Equal(("http://shop.test/a", 4, TransitionType.Fade), (s.LinkUrl, s.Time, s.Transition));
        Assert.Equal((Media + "music/slides.mp3", 0.5f), (s.MusicUrl, s.MusicVolume));
        Assert.Equal(new[] { (Media + "img/one.png", "One", "http://shop.test/one", "First"), ("https://cdn.test/two.png", "Two", null, null) },
            s.Items.Select(i => (i.ImageUrl, i.Title, i.LinkUrl, i.Description)));
        // Rotations are stored as whole numbers.
        Assert.Equal(new[] { (2, "Two", 12.0, -5.0, 0.0), (0, "Back", 1.0, 2.0, 3.0) },
            s.Items[0].References.Select(r => (r.ItemIndexToGo, r.Title, r.RotationX, r.RotationY, r.RotationZ)));
        Assert.Empty(s.Items[1].References);

        ImageSlide noLink = NewImageSlide();
        noLink.LinkUrl = null;
        ImageSlide back = Stored(noLink);
        // A null LinkUrl stays null through the list read, GetARObject and GetARObjectImageSlide
        // alike.
        Assert.Equal((null, null, null),
            (back.LinkUrl, ((ImageSlide)_Real.GetARObject(back.ID)).LinkUrl, _Real.GetARObjectImageSlide(back.ID).LinkUrl));

        ImageSlide noTitle = NewImageSlide();
        noTitle.Items[0].References[1].Title = null;
        Assert.Equal("", Stored(noTitle).Items[0].References[1].Title);
    }

    [Fact]
    public void Asset3DKeepsImmersionValuesOnlyForIm360()
    {
        // The same values are stored twice, differing only in Immersive.
        Asset3D im360 = Stored(NewAsset3D(ImmersiveType.Im360));
        Asset3D plain = Stored(NewAsset3D(ImmersiveType.FullScreen));

        foreach (Asset3D a in new[] { im360, plain })
        {
            Assert.Equal((Media + "models/robot.glb", "Robot", 7, LoadingPositionType.GUI), (a.Url, a.AssetName, a.Version, a.LoadingPosition));
        }
        Assert.Equal(ImmersiveType.Im360, im360.Immersive);
        // With Im360 every immersion value comes back, and the sphere path gains the prefix.
        Assert.Equal((1.5f, 2.5f, -3.5f, Media + "spheres/sky.jpg"),
            (im360.ImmersionCameraPositionX, im360.ImmersionCameraPositionY, im360.ImmersionCameraPositionZ, im360.ImmersionPhotoSphereUrl));
        Assert.Equal((0.5f, 4.25f, true, 8f), (im360.ImmersionAssetScale, im360.ImmersionCameraSpeed, im360.ImmersionCameraBob, im360.ImmersionSphereScale));
        Assert.Equal((0.25f, -0.75f, 6f), (im360.ImmersionAssetPositionX, im360.ImmersionAssetPositionY, im360.ImmersionAssetPositionZ));

        Assert.Equal(ImmersiveType.FullScreen, plain.Immersive);
        // With FullScreen the same inputs read back as zero, false and null, so those values are
        // not kept.
        Assert.Equal((0f, 0f, 0f, null), (plain.ImmersionCameraPositionX, plain.ImmersionCameraPositionY, plain.ImmersionCameraPositionZ, plain.ImmersionPhotoSphereUrl));
        Assert.Equal((0f, 0f, false, 0f), (plain.ImmersionAssetScale, plain.ImmersionCameraSpeed, plain.ImmersionCameraBob, plain.ImmersionSphereScale));
        Assert.Equal((0f, 0f, 0f), (plain.ImmersionAssetPositionX, plain.ImmersionAssetPositionY, plain.ImmersionAssetPositionZ));
    }

    [Fact]
    public void TextToSpeechComesBackWithItsLanguages()
    {
        TextToSpeech t = Stored(NewTextToSpeech());

        // The paragraph's language and the available languages are stored apart and come back in
        // their own fields.
        Assert.Equal(("Hello there", TextToSpeechLanguage.Catalan), (t.Paragraph.Text, t.Paragraph.Language));
        Assert.Equal(new[] { TextToSpeechLanguage.Basque, TextToSpeechLanguage.SpanishLA }, t.AvailableLanguages);
        Assert.Equal(("robot", TTSVoiceGender.Female), (t.Avatar, t.VoiceGender));
        Assert.Equal(new[] { (5, SyncType.Sentence, "Arm", "Wave", "2") },
            t.Triggers.Select(x => (x.Position, x.Sync, x.Target, x.Message, x.Parameter)));
    }

    [Fact]
    public void FeedContactInfoWebViewAndAssistantComeBackWithTheirFields()
    {
        string assistantID = Guid.NewGuid().ToString();
        // Four kinds in one marker, and got is indexed in insertion order.
        ARObject[] got = _Real.GetARObjects(NewMarker(NewContentFeed(), NewContactInfo(), NewWebView(), NewAssistant(assistantID)).ID);

        ContentFeed feed = Assert.IsType<ContentFeed>(got[0]);
        Assert.Equal(("http://news.test/rss", "http://news.test/", 640, 480), (feed.FeedUrl, feed.LinkUrl, feed.ContentWidth, feed.ContentHeight));

        ContactInfo contact = Assert.IsType<ContactInfo>(got[1]);
        // A contact item without a subject and body keeps both null.
        Assert.Equal(new[] { (ContactInfoType.Email, "info@shop.test", "Hi", "Hello"), (ContactInfoType.Call, "+34600000000", null, null) },
            contact.Items.Select(i => (i.Type, i.Address, i.Subject, i.Body)));

        WebView view = Assert.IsType<WebView>(got[2]);
        Assert.Equal(("http://page.test/x", "<b>hi</b>", 800, 600, WebViewScaleType.YtoZ, true),
            (view.Url, view.EmbedCode, view.IWidth, view.IHeight, view.Scale, view.CheckFBO));

        Assistant assistant = Assert.IsType<Assistant>(got[3]);
        Assert.Equal((assistantID, "fox", TextToSpeechLanguage.Czech, TTSVoiceGender.Male, true, 1.25f),
            (assistant.AssistantID, assistant.Avatar, assistant.Language, assistant.VoiceGender, assistant.WelcomeMessage, assistant.VoicePitch));
        Assert.Equal(new[] { TextToSpeechLanguage.Czech, TextToSpeechLanguage.Danish }, assistant.AvailableLanguages);
    }

    [Fact]
    public void GetAssistantLanguageFindsTheAssistantByItsID()
    {
        string assistantID = Guid.NewGuid().ToString();
        // The assistant ID is a fresh GUID, so GetAssistantLanguage finds only this assistant.
        NewMarker(NewAssistant(assistantID));

        Assert.Equal(TextToSpeechLanguage.Czech, _Real.GetAssistantLanguage(assistantID));
        // An ID that matches no assistant gives Unknown rather than an error.
        Assert.Equal(TextToSpeechLanguage.Unknown, _Real.GetAssistantLanguage(Guid.NewGuid().ToString()));
    }

    [Fact]
    public void AddActionInteractionCountsUpThatAction()
    {
        // Both objects have the same actions, so a count change can be tied to the object that was
        // used.
        ARObject[] objects = _Real.GetARObjects(NewMarker(Fill(new Holder()), Fill(new Holder())).ID);

        _Real.AddActionInteraction(objects[0].ID, ARActionType.Like);
        _Real.AddActionInteraction(objects[0].ID, ARActionType.Like);
        _Real.AddActionInteraction(objects[0].ID, ARActionType.More);

        // Like started at 3 from Fill and rose to 5 after two calls, and More rose from 0 to 1.
        Assert.Equal(new[] { (ARActionType.Like, 5), (ARActionType.More, 1) },
            _Real.GetARObject(objects[0].ID).Actions.Select(a => (a.Type, a.Interactions)));
        // The second object's counts stay at Fill's 3 and 0.
        Assert.Equal(new[] { (ARActionType.Like, 3), (ARActionType.More, 0) },
            _Real.GetARObject(objects[1].ID).Actions.Select(a => (a.Type, a.Interactions)));
    }

    [Fact]
    public void UpdateARObjectStatusSwitchesOnlyThatObject()
    {
        ARObject[] objects = _Real.GetARObjects(NewMarker(Fill(new Holder()), Fill(new Holder())).ID);

        // Disabling one object leaves the other object on the same marker enabled.
        _Real.UpdateARObjectStatus(objects[0].ID, false);
        Assert.False(_Real.GetARObject(objects[0].ID).Enabled);
        Assert.True(_Real.GetARObject(objects[1].ID).Enabled);

        _Real.UpdateARObjectStatus(objects[0].ID, true);
        Assert.True(_Real.GetARObject(objects[0].ID).Enabled);
    }

    [Fact]
    public void DeleteARObjectRemovesOnlyThatObject()
    {
        Marker marker = NewMarker(NewVideo(), NewContactInfo());
        ARObject[] before = _Real.GetARObjects(marker.ID);

        // Only the first object, a Video, is removed.
        _Real.DeleteARObject(before[0].ID);

        Assert.Equal(new[] { before[1].ID }, _Real.GetARObjects(marker.ID).Select(o => o.ID));
        // Both the general reader and GetARObjectVideo return ID 0 for the removed object.
        Assert.Equal(0, _Real.GetARObject(before[0].ID).ID);
        Assert.Equal(0, _Real.GetARObjectVideo(before[0].ID).ID);
    }

    [Fact]
    public void DeleteARObjectsEmptiesOnlyThatMarker()
    {
        Marker marker = NewMarker(NewVideo(), NewImageSlide(), NewContactInfo());
        Marker other = NewMarker(Fill(new Holder()));

        // Clears every object of this marker, while the other marker's object stays.
        _Real.DeleteARObjects(marker.ID);

        Assert.Empty(_Real.GetARObjects(marker.ID));
        Assert.Single(_Real.GetARObjects(other.ID));
    }
}
