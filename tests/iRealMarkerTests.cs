/*
 * Checks the iReal marker calls against the shared test database: insert, list, single read,
 * update and delete for every marker kind, plus the lists of image-target names and frame-marker
 * IDs a product uses. Each test makes its own product through the fixture, so it sees only the
 * rows it wrote. Written and read markers are paired by ascending ID, which assumes IDs grow in
 * insertion order. They are compared field by field through their JSON form.
 */
using System;
using System.Linq;
using System.Text.Json;
using RalsaZa;
using TorveNia;

[Collection("Database")]
public class iRealMarkerTests
{
    /// <summary>
    /// Base URL handed to iReal. Read-back media paths carry it as a prefix, and AssertSame removes
    /// every occurrence of it before comparing.
    /// </summary>
    const string Media = "http://127.0.0.1/Media/";
    /// <summary>
    /// One instance serves every test in the class. It is built from the fixture's connection
    /// string with the SQL Server back end.
    /// </summary>
    readonly iReal _iReal;

    public iRealMarkerTests(DatabaseFixture db)
    {
        _iReal = new iReal(db.ConnectionString, DBTipo.MSSQL, Media);
    }

    // Every marker kind with every field its insert and update write; n = 1 and n = 2 differ in
    // each of them. The two object targets have a mask in turn, so an update adds one and drops one.
    static Marker[] Kinds(long productID, int n)
    {
        // True for the first write and false for the update, so every flag and optional path flips
        // between the two.
        bool on = n == 1;
        // For n = 1 this gives Url "mask1.png", Width 1.5, OffsetZ -1 and Version 5. For n = 2 it
        // gives "mask2.png", 2.5, -2 and 6.
        ObjectTargetMask mask = new ObjectTargetMask { Url = "mask" + n + ".png", Width = n + 0.5f, Height = n + 1.5f,
            Length = n + 2.5f, OffsetX = n + 0.1f, OffsetY = n + 0.2f, OffsetZ = -n, RotationX = n + 10,
            RotationY = n + 20, RotationZ = n + 30, Version = n + 4 };
        // The order here is the order of insertion, and so the order of ascending IDs that the
        // tests pair against. The second photosphere path is absolute and does not hold the Media
        // prefix, so the test expects it back unchanged. The two enum casts give values 2 and 3,
        // and 0 and 1.
        return new Marker[]
        {
            new FrameMarker { ProductID = productID, MarkerID = n + 40 },
            new ImageTarget { ProductID = productID, Target = "image" + n, ExtendedTracking = on,
                Type = on ? ImageTargetType.Url : ImageTargetType.DataSet, ImageUrl = on ? "image.jpg" : null,
                WidthInMeters = n + 0.25f },
            new CylinderTarget { ProductID = productID, Target = "cylinder" + n, ExtendedTracking = !on },
            new MultiTarget { ProductID = productID, Target = "multi" + n, ExtendedTracking = on,
                CubeWidth = n + 0.5f, CubeHeight = n + 1.5f, CubeLength = n + 2.5f },
            new ObjectTarget { ProductID = productID, Target = "object" + n, ExtendedTracking = on,
                Height = n + 0.5f, Length = n + 1.5f, Width = n + 2.5f, Mask = on ? mask : null },
            new ObjectTarget { ProductID = productID, Target = "masked" + n, ExtendedTracking = !on,
                Height = n, Length = n, Width = n, Mask = on ? null : mask },
            new GrounPlane { ProductID = productID, Mode = on ? PlaneMode.MidAir : PlaneMode.Ground,
                EnableUIMode = on, PlaneFinderHeight = n + 0.75f, MidAirPositionerDistance = n + 1.75f,
                PhotosphereUrl = on ? "sphere.jpg" : "http://127.0.0.1/sphere.jpg", EnableLightEstimation = !on,
                EnableCloudAnchor = on, PlaneFindingMode = (PlaneFindingModeType)(n + 1),
                AugmentedFaceMode = (AugmentedFaceModeType)(n - 1), EnableBackgroundRenderer = !on },
            new VuMark { ProductID = productID, Type = on ? VuMarkType.String : VuMarkType.Bytes, Value = "vumark" + n },
        };
    }

    // The stored paths come back under the media base URL; taking it off gives what was written.
    static void AssertSame(Marker expected, Marker actual)
    {
        // The types are compared first because each side is then serialized as its own runtime
        // type, which takes in the subclass fields.
        Assert.Equal(expected.GetType(), actual.GetType());
        // Passing the runtime type makes System.Text.Json write the derived properties and not
        // only those of Marker.
        Assert.Equal(JsonSerializer.Serialize(expected, expected.GetType()),
            JsonSerializer.Serialize(actual, actual.GetType()).Replace(Media, ""));
    }

    [Fact]
    public void InsertMarkerGivesBackEachKind()
    {
        // A fresh product keeps this test's markers apart from rows left by other tests.
        long productID = DatabaseFixture.NewProduct(_iReal);
        Marker[] written = Kinds(productID, 1);
        foreach (Marker m in written)
            _iReal.InsertMarker(m);

        // Ordering by ID lines read[i] up with written[i], because inserts hand out increasing
        // IDs.
        Marker[] read = _iReal.GetMarkers(productID).OrderBy(m => m.ID).ToArray();
        Assert.Equal(written.Length, read.Length);
        for (int i = 0; i < read.Length; i++)
        {
            // The written markers still hold ID 0, so each one takes the stored ID before the JSON
            // forms can match.
            written[i].ID = read[i].ID;
            AssertSame(written[i], read[i]);
            // The single read must build the same object as the list read.
            AssertSame(written[i], _iReal.GetMarker(read[i].ID));
        }
    }

    [Fact]
    public void UpdateMarkerChangesEachKind()
    {
        long productID = DatabaseFixture.NewProduct(_iReal);
        foreach (Marker m in Kinds(productID, 1))
            _iReal.InsertMarker(m);
        // Sorted IDs put the i-th kind at ids[i], so each update below lands on a row of the same
        // kind.
        long[] ids = _iReal.GetMarkers(productID).Select(m => m.ID).OrderBy(id => id).ToArray();

        Marker[] changed = Kinds(productID, 2);
        for (int i = 0; i < changed.Length; i++)
        {
            // The update finds its row by ID alone. The n = 2 values differ in every field, so any
            // field left unwritten shows up as a mismatch.
            changed[i].ID = ids[i];
            _iReal.UpdateMarker(changed[i]);
        }
        // Everything is read back only after all the updates, so an update that touched some other
        // row would also fail here.
        for (int i = 0; i < changed.Length; i++)
            AssertSame(changed[i], _iReal.GetMarker(ids[i]));
    }

    [Fact]
    public void InsertMarkerLeavesNothingWhenAnARObjectFails()
    {
        long productID = DatabaseFixture.NewProduct(_iReal);
        // A Holder with null Actions makes the insert throw after the marker itself has been
        // started.
        FrameMarker marker = new FrameMarker { ProductID = productID, MarkerID = 3,
            ARObjects = new ARObject[] { new Holder { Actions = null } } };

        Assert.Throws<NullReferenceException>(() => _iReal.InsertMarker(marker));
        // After the throw, the test expects no marker row and no frame-marker ID for the product,
        // so the whole insert must come undone.
        Assert.Empty(_iReal.GetMarkers(productID));
        Assert.Empty(_iReal.GetUsedFrameMarkerIDs(productID));
    }

    [Fact]
    public void GetUsedImageTargetsAndFrameMarkerIDsReadTheProductsMarkers()
    {
        // The second product's markers must not leak into the first product's lists.
        long productID = DatabaseFixture.NewProduct(_iReal), otherID = DatabaseFixture.NewProduct(_iReal);
        _iReal.InsertMarker(new ImageTarget { ProductID = productID, Target = "first" });
        _iReal.InsertMarker(new ImageTarget { ProductID = productID, Target = "second" });
        _iReal.InsertMarker(new CylinderTarget { ProductID = productID, Target = "cylinder" });
        _iReal.InsertMarker(new FrameMarker { ProductID = productID, MarkerID = 12 });
        _iReal.InsertMarker(new FrameMarker { ProductID = productID, MarkerID = 7 });
        _iReal.InsertMarker(new ImageTarget { ProductID = otherID, Target = "other" });
        _iReal.InsertMarker(new FrameMarker { ProductID = otherID, MarkerID = 99 });

        // The cylinder target is not counted as an image target. Sorting means the test does not
        // depend on the order the method returns.
        Assert.Equal(new[] { "first", "second" }, _iReal.GetUsedImageTargets(productID).OrderBy(t => t));
        // Only frame markers count here, and ID 99 belongs to the other product.
        Assert.Equal(new[] { 7, 12 }, _iReal.GetUsedFrameMarkerIDs(productID).OrderBy(id => id));
    }

    [Fact]
    public void DeleteMarkerTakesItsARObjectsWithIt()
    {
        long productID = DatabaseFixture.NewProduct(_iReal);
        _iReal.InsertMarker(new FrameMarker { ProductID = productID, MarkerID = 1, ARObjects = new ARObject[] { new Holder() } });
        _iReal.InsertMarker(new VuMark { ProductID = productID, Value = "kept" });
        Marker[] markers = _iReal.GetMarkers(productID).OrderBy(m => m.ID).ToArray();
        // The holder's ID is kept so that its removal can be checked once the marker is gone.
        long holderID = Assert.Single(markers[0].ARObjects).ID;

        _iReal.DeleteMarker(markers[0].ID);

        Assert.Equal(markers[1].ID, Assert.Single(_iReal.GetMarkers(productID)).ID);
        // A missing marker comes back as an object with ID 0, not as null.
        Assert.Equal(0L, _iReal.GetMarker(markers[0].ID).ID);
        // Deleting the marker also deletes the ARObject attached to it.
        Assert.Equal(0L, _iReal.GetARObject(holderID).ID);
        Assert.Empty(_iReal.GetUsedFrameMarkerIDs(productID));
    }

    [Fact]
    public void GetProductReturnsItsMarkers()
    {
        long productID = DatabaseFixture.NewProduct(_iReal);
        _iReal.InsertMarker(new FrameMarker { ProductID = productID, MarkerID = 5 });
        _iReal.InsertMarker(new VuMark { ProductID = productID, Value = "product" });

        // GetProduct fills in the product's markers as their concrete kinds.
        Marker[] markers = _iReal.GetProduct(productID).Markers.OrderBy(m => m.ID).ToArray();

        Assert.Equal(5, Assert.IsType<FrameMarker>(markers[0]).MarkerID);
        Assert.Equal("product", Assert.IsType<VuMark>(markers[1]).Value);
        Assert.Equal(2, markers.Length);
    }
}
