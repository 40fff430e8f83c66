using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Solridex.BenchmarkKb {
    /// <summary>
    /// Changing this GUID breaks clients built against the interface.
    /// </summary>
    [ComVisible(true), Guid("A9D68D85-1CE0-4f14-9B24-D30FCD766612"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBenchmarkKb {
        /// <summary>
        /// Late-bound COM callers reach these members by DispId, so each must stay unique and
        /// unchanged. Renumbering breaks existing clients.
        /// </summary>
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

    /// <summary>
    /// Dispatch-only because event sinks are called by DispId. Keep this GUID and the DispIds
    /// stable for existing sinks.
    /// </summary>
    [ComVisible(true), Guid("F90F2D84-02AF-4cb6-86A6-CC1D4BA2EEF9"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IBenchmarkKbEvents {
        [DispId(0x60030000)]
        void OnLoggedIn();
        [DispId(0x60030001)]
        void OnUpdateReady();
    }

    [ComVisible(true)]
    public delegate void NotifyEvent();
}
