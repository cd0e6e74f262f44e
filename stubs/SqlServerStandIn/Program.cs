// Stand-in for SQL Server for local runs and tests: listens on 127.0.0.1 and serves TDS over a SQLite file.
using System.Net;
using System.Net.Sockets;

namespace SqlServerStandIn;

static class Program
{
    static int Main(string[] args)
    {
        int port = 0; string dbPath = null; var schemas = new List<string>();
        for (int i = 0; i + 1 < args.Length; i += 2)
            switch (args[i])
            {
                case "--port": port = int.Parse(args[i + 1]); break;
                case "--db": dbPath = args[i + 1]; break;
                case "--schema": schemas.Add(args[i + 1]); break;
                default: return Usage();
            }
        if (port <= 0 || dbPath == null) return Usage();
        SQLitePCL.Batteries_V2.Init();
        dbPath = Path.GetFullPath(dbPath);
        var store = new Store(dbPath);
        if (!File.Exists(dbPath))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(dbPath)!);
            try
            {
                using var s = new DbSession(store);
                foreach (var f in schemas) s.Batch(File.ReadAllText(f), new Dictionary<string, object>(), new List<StmtResult>());
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("schema failed: " + e.Message);
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
                foreach (var f in new[] { dbPath, dbPath + "-wal", dbPath + "-shm" }) File.Delete(f);
                return 1;
            }
        }
        using (var c = store.Open()) store.Reload(c);
        // Binds only to loopback, unlike SQL Server, which can listen on other interfaces; the
        // schema scripts above run only when the database file does not yet exist.
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("ready");
        Console.Out.Flush();
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new TdsSession(client, store).Run()) { IsBackground = true }.Start();
        }
    }

    static int Usage()
    {
        Console.Error.WriteLine("usage: dotnet SqlServerStandIn.dll --port N --db path/to/file.db --schema a.sql [--schema b.sql ...]");
        return 2;
    }
}
