using System;
using System.IO;
using System.Linq;
using RalsaZa;
using SqlServerStandIn;

/// <summary>One stand-in server for the whole test run, loaded with every */Database/*.sql of the repository.</summary>
public sealed class DatabaseFixture : IDisposable
{
    readonly Server _Server;

    public DatabaseFixture()
    {
        DirectoryInfo root = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(root.FullName, "BackEnd.slnx")))
        {
            root = root.Parent;
        }
        string[] scripts = root.GetDirectories()
            .Select(d => Path.Combine(d.FullName, "Database"))
            .Where(Directory.Exists)
            .SelectMany(d => Directory.GetFiles(d, "*.sql"))
            .OrderBy(f => f, StringComparer.Ordinal)
            .ToArray();
        _Server = new Server(scripts);
        int port = _Server.Start(0);
        ConnectionString = "Server=127.0.0.1," + port + ";Database=BackEnd;User ID=sa;Password=sa;Encrypt=false";
    }

    public string ConnectionString { get; }

    /// <summary>A new project and product (with its four effects) under a user ID of no registered user; gives the product's ID.</summary>
    public static long NewProduct(iReal ireal)
    {
        string name = Guid.NewGuid().ToString("N");
        long userID = Random.Shared.NextInt64(1L << 40, 1L << 50);
        ireal.InsertProject(new Project { Name = name, UserID = userID });
        long projectID = ireal.GetProjects(userID, name, 0).Single().ID;
        ireal.InsertProduct(new Product { ProjectID = projectID, Name = name,
            Effects = Enumerable.Range(0, 4).Select(i => new PostProcessingEffect()).ToArray() });
        return ireal.GetProducts(projectID, name, 0).Single().ID;
    }

    public void Dispose()
    {
        _Server.Dispose();
    }
}

[CollectionDefinition("Database")]
public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
{
}
