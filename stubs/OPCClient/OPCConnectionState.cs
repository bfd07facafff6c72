// Stands in for the maker's OPC client library (OPCClient): the shared PLC connection flag that
// the weighing station control sets.
namespace OPCClient
{
    /// <summary>Shared OPC connection state.</summary>
    public static class OPCConnectionState
    {
        public static PLCConnectionState plcConnectionState = new PLCConnectionState();
    }

    /// <summary>PLC link state.</summary>
    public class PLCConnectionState
    {
        public bool PLCState { get; set; }
    }
}
