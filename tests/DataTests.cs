/*
 * Runs Data against a Server started from the Script below, which is written to a temporary file.
 * xUnit builds a new class instance for each test, so each test gets its own server and its IDs
 * start at 1. Run builds a Sentencia from a procedure name, a type and positional parameters, and
 * copies the Data's transaction flag. That way calls made between AbrirTransaccion and its commit
 * or rollback join the transaction. Add and Count wrap AddItem and CountItems, and the reads check
 * the typed values that DataView returns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using SqlServerStandIn;
using TorveNia;

public sealed class DataTests : IDisposable
{
    /// <summary>
    /// GO lines split batches, since each CREATE PROCEDURE must start its own batch. GetName
    /// returns the name of the first row whose ID is at least the given one, so after a delete it
    /// yields the next row. AddItem passes Price through decimal(9,6) into a float column, and its
    /// Notes parameter is nvarchar(max) so it can take more than 4000 characters.
    /// </summary>
    const string Script = @"
-- Items, with a column of every type the readers read.
CREATE TABLE Item (ID bigint IDENTITY(1,1) PRIMARY KEY, Name nvarchar(100) NOT NULL, Qty int,
    Active bit, Made datetime, Price float, Notes ntext);
GO
CREATE PROCEDURE AddItem @Name nvarchar(100), @Qty int, @Active bit, @Made datetime,
    @Price decimal(9,6), @Notes nvarchar(max)
AS
INSERT INTO Item (Name, Qty, Active, Made, Price, Notes) VALUES (@Name, @Qty, @Active, @Made, @Price, @Notes);
SELECT SCOPE_IDENTITY();
GO
CREATE PROCEDURE GetItems AS
SELECT ID, Name, Qty, Active, Made, Price, Notes FROM Item ORDER BY ID;
GO
CREATE PROCEDURE GetName @ID bigint AS SELECT TOP (1) Name FROM Item WHERE ID IN (SELECT TOP (1) ID FROM Item WHERE ID >= @ID) ORDER BY ID;
GO
CREATE PROCEDURE CountItems AS SELECT COUNT(*) FROM Item;
GO
CREATE PROCEDURE RenameItem @ID bigint, @Name nvarchar(100) AS UPDATE Item SET Name = @Name WHERE ID = @ID;
GO
CREATE PROCEDURE DeleteItem @ID bigint AS DELETE FROM Item WHERE ID = @ID;
GO
";

    readonly Server _Server;
    readonly Data _Data;
    readonly string _ScriptPath = Path.GetTempFileName();

    public DataTests()
    {
        File.WriteAllText(_ScriptPath, Script);
        _Server = new Server(_ScriptPath);
        // Start(0) returns the port the server listens on, and that port becomes part of the
        // connection string.
        _Data = new Data("Server=127.0.0.1," + _Server.Start(0) + ";Database=BackEnd;User ID=sa;Password=sa;Encrypt=false", DBTipo.MSSQL);
    }

    public void Dispose()
    {
        // The Data is disposed before the Server it connects to, and the script file is removed
        // last.
        _Data.Dispose();
        _Server.Dispose();
        File.Delete(_ScriptPath);
    }

    DBRespuesta Run(string nombre, SentenciaTipo tipo, params Parametro[] parametros)
    {
        // Run reads EstaEnTransaccion afresh for every call, so the same helper works inside and
        // outside a transaction.
        Sentencia sentencia = new Sentencia { Nombre = nombre, Tipo = tipo, EsTransaccion = _Data.EstaEnTransaccion };
        foreach (Parametro p in parametros)
        {
            sentencia.AgregarParametro(p);
        }
        return _Data.SQL(sentencia);
    }

    string Add(string name, string qty = "7")
    {
        // Parameters go in the order AddItem declares them. Name and date are quoted text, while
        // quantity and price are raw text, so passing "null" as qty sends SQL null. Active comes
        // from FormatearParametro(true) as 1, and Scalar holds the new ID as text, such as "1" for
        // the first row.
        return Run("AddItem", SentenciaTipo.Insert, new Parametro(name, true), new Parametro(qty), _Data.FormatearParametro(true),
            new Parametro("20210305 14:07:59", true), new Parametro("1.5"), new Parametro(new string('x', 5000), true)).Scalar;
    }

    long Count()
    {
        // CountItems returns its count as text in Scalar, and that text is parsed to a long.
        return long.Parse(Run("CountItems", SentenciaTipo.Scalar).Scalar);
    }

    [Fact]
    public void InsertThenSelectGivesTypedValuesAsSent()
    {
        Assert.Equal("1", Add("O'Neil"));
        Assert.Equal("2", Add("Nobody", "null"));

        DataView rows = Run("GetItems", SentenciaTipo.Select).DataView;

        Assert.Equal(2, rows.Count);
        // bigint comes back as long, int as int, bit as bool and float as double. The datetime
        // keeps its seconds because the date was sent as full text, not through
        // FormatearParametro.
        Assert.Equal(1L, rows[0]["ID"]);
        Assert.Equal("O'Neil", rows[0]["Name"]);
        Assert.Equal(7, rows[0]["Qty"]);
        Assert.Equal(true, rows[0]["Active"]);
        Assert.Equal(new DateTime(2021, 3, 5, 14, 7, 59), rows[0]["Made"]);
        Assert.Equal(1.5, rows[0]["Price"]);
        // All 5000 characters of the long text survive the round trip.
        Assert.Equal(5000, ((string)rows[0]["Notes"]).Length);
        Assert.Equal(DBNull.Value, rows[1]["Qty"]);
    }

    [Fact]
    public void UpdateAndDeleteChangeRows()
    {
        string first = Add("First");
        Add("Second");

        Run("RenameItem", SentenciaTipo.Update, new Parametro(first), new Parametro("Renamed", true));
        Assert.Equal("Renamed", Run("GetName", SentenciaTipo.Scalar, new Parametro(first)).Scalar);

        Run("DeleteItem", SentenciaTipo.Delete, new Parametro(first));
        Assert.Equal(1L, Count());
        // The deleted ID now finds the following row through GetName's ID >= rule, so the name
        // returned is Second.
        Assert.Equal("Second", Run("GetName", SentenciaTipo.Scalar, new Parametro(first)).Scalar);
    }

    [Fact]
    public void SQLRawRunsPlainSqlAndCreatesProcedures()
    {
        // SQLRaw runs the SQL text held in Nombre as it is. The GO line gives the procedure
        // creation its own batch, and the new procedure can then be called through Run.
        _Data.SQLRaw(new Sentencia { Nombre = "CREATE TABLE Note (ID bigint IDENTITY(1,1) PRIMARY KEY, Text nvarchar(50));\nGO\nCREATE PROCEDURE AddNote @Text nvarchar(50) AS INSERT INTO Note (Text) VALUES (@Text); SELECT SCOPE_IDENTITY();", Tipo = SentenciaTipo.Update });
        Run("AddNote", SentenciaTipo.Insert, new Parametro("a", true));
        _Data.SQLRaw(new Sentencia { Nombre = "INSERT INTO Note (Text) VALUES ('b');", Tipo = SentenciaTipo.Update });

        DataView rows = _Data.SQLRaw(new Sentencia { Nombre = "SELECT Text FROM Note ORDER BY ID;", Tipo = SentenciaTipo.Select }).DataView;

        Assert.Equal(new[] { "a", "b" }, new[] { rows[0]["Text"], rows[1]["Text"] });
    }

    [Fact]
    public void RollbackLeavesNeitherAndCommitKeepsBoth()
    {
        _Data.AbrirTransaccion();
        Assert.True(_Data.EstaEnTransaccion);
        Add("A");
        Add("B");
        // Both inserts ran with EsTransaccion set, so the rollback removes both and clears
        // EstaEnTransaccion.
        _Data.RollbackTransaccion();
        Assert.False(_Data.EstaEnTransaccion);
        Assert.Equal(0L, Count());

        _Data.AbrirTransaccion();
        Add("A");
        Add("B");
        // The same two inserts are now committed, so both rows remain.
        _Data.CommitTransaccion();
        Assert.Equal(2L, Count());
    }

    [Fact]
    public void UnknownProcedureThrowsSqlException()
    {
        // A missing procedure surfaces as the server's SqlException rather than being swallowed by
        // SQL.
        Assert.Throws<SqlException>(() => Run("NoSuchProcedure", SentenciaTipo.Select, new Parametro("1")));
    }

    [Fact]
    public void CheckDBTellsWhetherTheDatabaseAnswers()
    {
        Assert.True(_Data.CheckDB());

        // Binding to port 0 gets a free port from the system, and stopping the listener leaves
        // nothing on it, so the connection is refused.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        // Connect Timeout keeps the failed attempt short, and CheckDB reports false instead of
        // throwing.
        Assert.False(new Data("Server=127.0.0.1," + port + ";Connect Timeout=2;Encrypt=false", DBTipo.MSSQL).CheckDB());
    }
}
