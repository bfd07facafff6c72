// Stands in for the device library's callback delegates (DeviceServiceEx.NetWork.ReceiveEvent).
using DeviceServiceEx.Device;

namespace DeviceServiceEx.NetWork.ReceiveEvent
{
    /// <summary>Async write done: the written items with a per-item ResultID, and the caller's request handle.</summary>
    public delegate void AsyncWriteCompleteEventHandler(Item[] ItemValues, object requestHandle);
    /// <summary>Async read done: the items with the device's values, and the caller's request handle.</summary>
    public delegate void AsyncReadCompleteEventHandler(Item[] ItemValues, object requestHandle);
    /// <summary>Device values of a subscribed group changed.</summary>
    public delegate void DataChangeEventHandler(object subscriptionHandle, object requestHandle, Item[] values);
    /// <summary>A handshake or monitor step finished.</summary>
    public delegate void DeviceActionEventArgs(object ActionEventArgs);
    /// <summary>A countdown expired; carries the arguments given to Start.</summary>
    public delegate void DountdownEventArgs(object[] ActionEventArgs);
}
