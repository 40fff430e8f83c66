// Stand-in for the Benchmark KB web service, serving the associates it is given.
using System;
using System.Linq;
using System.ServiceModel;
using Solridex.BenchmarkKb;

public class BenchmarkService : IBenchmarkService {
    static string[] associates;

    public static void Open(string url, string[] associates) {
        BenchmarkService.associates = associates;
        new ServiceHost(typeof(BenchmarkService), new Uri(url)).Open();
    }

    public string Login(string username, string password, string integratorID, string integratorPassword) => username;

    public string GetDictionary(string ticket) => string.Join("\n", associates.Select(a => a.Split(',')[2]).Distinct());

    public string AssociateSearch(string ticket, int firstRecord, string[] criteria) =>
        string.Join("\n", associates.Where(a => a.Split(',').Zip(criteria, (f, c) => f.StartsWith(c)).All(m => m)).Skip(firstRecord - 1));
}
