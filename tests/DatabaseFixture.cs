using System;
using System.IO;
using System.Linq;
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

    public void Dispose()
    {
        _Server.Dispose();
    }
}

[CollectionDefinition("Database")]
public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
{
}
