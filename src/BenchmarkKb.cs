/*
 * Wraps a remote benchmark SOAP service for COM clients. The constructor opens a channel to the
 * configured endpoint, and Login stores the ticket that the service returns. Dictionary downloads
 * and associate searches send that ticket back on each call. A static counter, shared by all
 * instances, tracks how many currently hold a ticket, and two COM events report a login and a
 * finished dictionary write.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;

namespace Solridex.BenchmarkKb {
    [ComVisible(true), Guid("A9D68D85-1CE0-4f14-9B24-D30FCD766612"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBenchmarkKb {
        [DispId(0x60020000)]
        void Login(string username, string password, string integratorID, string integratorPassword);
        [DispId(0x60020001)]
        void UpdateDictionary();
        [DispId(0x60020002)]
        string GetDictionaryFile();
        [DispId(0x60020003)]
        void Logout();
        [DispId(0x60020004)]
        bool IsLoggedIn { get; }
        [DispId(0x60020005)]
        bool IsAnyLoggedIn { get; }
        [DispId(0x60020006)]
        void Cleanup();

        [DispId(0x60020007)]
        string AssociateSearch(int firstRecord, string lastName, string firstName, string specialty, string city, string state, string zip);
        [DispId(0x60020008)]
        void AssociateSearchAsync(int firstRecord, string lastName, string firstName, string specialty, string city, string state, string zip);
        [DispId(0x60020009)]
        string GetAssociateSearchResults();
    }

    [ComVisible(true), Guid("F90F2D84-02AF-4cb6-86A6-CC1D4BA2EEF9"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IBenchmarkKbEvents {
        [DispId(0x60030000)]
        void OnLoggedIn();
        [DispId(0x60030001)]
        void OnUpdateReady();
    }

    [ComVisible(true)]
    public delegate void NotifyEvent();

    [ServiceContract]
    public interface IBenchmarkService {
        [OperationContract]
        string Login(string username, string password, string integratorID, string integratorPassword);
        [OperationContract]
        string GetDictionary(string ticket);
        [OperationContract]
        string AssociateSearch(string ticket, int firstRecord, string[] criteria);
    }

    /// <summary>
    /// COM clients receive OnLoggedIn and OnUpdateReady through IBenchmarkKbEvents, whose methods
    /// have the same names as these events.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces(typeof(IBenchmarkKbEvents))]
    public class BenchmarkKb : IBenchmarkKb {
        /// <summary>
        /// Static, so one count covers every instance in the process; IsAnyLoggedIn reads it.
        /// </summary>
        static int loggedIn;
        IBenchmarkService service;
        string ticket, dictionaryFile;
        Task<string> search;

        public event NotifyEvent OnLoggedIn, OnUpdateReady;

        public BenchmarkKb() {
            string url = Properties.Settings.Default.BenchmarkEndpointURL;
            Binding binding = new BasicHttpBinding(url.StartsWith("https") ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None);
            service = new ChannelFactory<IBenchmarkService>(binding, url).CreateChannel();
        }

        public void Login(string username, string password, string integratorID, string integratorPassword) {
            // Logging out first means a repeated Login on this instance still adds only one to the
            // shared count.
            Logout();
            ticket = service.Login(username, password, integratorID, integratorPassword);
            loggedIn++;
            OnLoggedIn?.Invoke();
        }

        public void UpdateDictionary() {
            // The first call creates a temp file, and later calls overwrite that same path.
            File.WriteAllText(dictionaryFile = dictionaryFile ?? Path.GetTempFileName(), service.GetDictionary(ticket));
            OnUpdateReady?.Invoke();
        }

        public string GetDictionaryFile() => dictionaryFile;

        public void Logout() {
            // The count goes down only when a ticket is held, so a second Logout leaves it
            // unchanged.
            if (IsLoggedIn) loggedIn--;
            ticket = null;
        }

        public bool IsLoggedIn => ticket != null;
        public bool IsAnyLoggedIn => loggedIn > 0;

        public void Cleanup() {
            if (dictionaryFile != null) File.Delete(dictionaryFile);
        }

        public string AssociateSearch(int firstRecord, string lastName, string firstName, string specialty, string city, string state, string zip) =>
            service.AssociateSearch(ticket, firstRecord, new[] { lastName, firstName, specialty, city, state, zip });

        public void AssociateSearchAsync(int firstRecord, string lastName, string firstName, string specialty, string city, string state, string zip) =>
            search = Task.Run(() => AssociateSearch(firstRecord, lastName, firstName, specialty, city, state, zip));

        /// <summary>
        /// Blocks until the latest search finishes and returns null if none was started. A failed
        /// search rethrows its error wrapped in an AggregateException.
        /// </summary>
        public string GetAssociateSearchResults() => search?.Result;
    }
}
