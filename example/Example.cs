// Usage: Example associates.csv lastName city
using System;
using System.IO;
using Solridex.BenchmarkKb;
using Solridex.BenchmarkKb.Properties;

static class Example {
    static void Main(string[] args) {
        // Must be set first, because the next statement reads it back as the address the stub
        // service listens on.
        Settings.Default["BenchmarkEndpointURL"] = "http://localhost:8733/kb";
        // Each line of the CSV named in args[0] becomes one associate record.
        BenchmarkService.Open(Settings.Default.BenchmarkEndpointURL, File.ReadAllLines(args[0]));
        var kb = new BenchmarkKb();
        // Both handlers are attached before Login and UpdateDictionary are called.
        kb.OnLoggedIn += () => Console.WriteLine(kb.IsLoggedIn);
        kb.OnUpdateReady += () => Console.WriteLine(File.ReadAllText(kb.GetDictionaryFile()));
        kb.Login("user", "pw", "id", "key");
        kb.UpdateDictionary();
        // args[1] fills the first of seven search criteria, starting at record 1.
        Console.WriteLine(kb.AssociateSearch(1, args[1], "", "", "", "", ""));
        // args[2] fills the fifth criterion; the results are read on the next line.
        kb.AssociateSearchAsync(2, "", "", "", args[2], "", "");
        Console.WriteLine(kb.GetAssociateSearchResults());
        kb.Logout();
        kb.Cleanup();
        Console.WriteLine(kb.IsAnyLoggedIn + " " + File.Exists(kb.GetDictionaryFile()));
    }
}
