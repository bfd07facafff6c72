// Stands in for the device library's handshakes and monitor (DeviceServiceEx.Handshake).
// A handshake group's items are told apart by Type: "Start"/"Request" (set by the requester),
// "Receive" (the answer). The PLC side of each handshake is answered by PlcSimulator.
using System.Linq;
using System.Threading;
using DeviceServiceEx.Device;
using DeviceServiceEx.NetWork.ReceiveEvent;

namespace DeviceServiceEx.Handshake
{
    /// <summary>PLC-initiated handshake: PLC Start+Request ON, PC Receive ON, PLC Request OFF, PC Receive OFF, PLC Start OFF.</summary>
    public interface IPLCRepuestHandshake
    {
        bool Start { get; set; }
        bool Request { get; set; }
        void ReceiveON();
        void ReceiveOFF();
        void GetRequestOFF();
        void Refresh();
        void Dispose();
        event DeviceActionEventArgs DeviceActionComplete;
        event DeviceActionEventArgs ReceiveONComplete;
        event DeviceActionEventArgs ReceiveOFFComplete;
        event DeviceActionEventArgs RequestOFFComplete;
        event DeviceActionEventArgs StartOFFComplete;
    }

    /// <summary>PC-initiated handshake: PC Request ON, PLC Receive ON, PC Request OFF, PLC Receive OFF.</summary>
    public interface IPCRequestHandshake
    {
        void DeviceAction();
        void Refresh();
        void Dispose();
        event DeviceActionEventArgs DeviceActionComplete;
    }

    /// <summary>A named boolean whose changes are reported.</summary>
    public interface IMonitorDevice
    {
        bool DeviceValue { get; set; }
        event DeviceActionEventArgs DeviceActionComplete;
    }

    internal class PLCRepuestHandshake : IPLCRepuestHandshake
    {
        private readonly Serial serial = new Serial();
        private readonly string startId, requestId, receiveId;
        private volatile bool start, request;
        private int bothOn, waitRequestOff;

        public event DeviceActionEventArgs DeviceActionComplete;
        public event DeviceActionEventArgs ReceiveONComplete;
        public event DeviceActionEventArgs ReceiveOFFComplete;
        public event DeviceActionEventArgs RequestOFFComplete;
        public event DeviceActionEventArgs StartOFFComplete;

        internal PLCRepuestHandshake(Group<Item> group)
        {
            group.ListItems.ForEach(PlcSimulator.Register);
            startId = group.ListItems.Where(i => i.Type == "Start").Select(i => i.ItemID).FirstOrDefault();
            requestId = group.ListItems.Where(i => i.Type == "Request").Select(i => i.ItemID).FirstOrDefault();
            receiveId = group.ListItems.Where(i => i.Type == "Receive").Select(i => i.ItemID).FirstOrDefault();
            // PLC side: it drops Request when the PC receives, and Start when the PC releases.
            PlcSimulator.Answer(receiveId, true, requestId, false);
            PlcSimulator.Answer(receiveId, false, startId, false);
            PlcSimulator.ValueChanged += id => { if (id == requestId) CheckRequestOff(); };
        }

        public bool Start
        {
            get { return start; }
            set
            {
                bool was = start;
                start = value;
                if (was && !value) serial.Post(() => StartOFFComplete?.Invoke(this));
                CheckBothOn();
            }
        }

        public bool Request
        {
            get { return request; }
            set { request = value; CheckBothOn(); }
        }

        private void CheckBothOn()
        {
            if (!(start && request)) Interlocked.Exchange(ref bothOn, 0);
            else if (Interlocked.Exchange(ref bothOn, 1) == 0) serial.Post(() => DeviceActionComplete?.Invoke(this));
        }

        private void CheckRequestOff()
        {
            if (!Item.ToBool(PlcSimulator.GetValue(requestId)) && Interlocked.Exchange(ref waitRequestOff, 0) == 1)
                serial.Post(() => RequestOFFComplete?.Invoke(this));
        }

        public void ReceiveON()
        {
            serial.Post(() => { if (PlcSimulator.Write(receiveId, true)) ReceiveONComplete?.Invoke(this); });
        }

        public void ReceiveOFF()
        {
            serial.Post(() => { if (PlcSimulator.Write(receiveId, false)) ReceiveOFFComplete?.Invoke(this); });
        }

        /// <summary>Raises RequestOFFComplete once the PLC's Request is OFF.</summary>
        public void GetRequestOFF()
        {
            Interlocked.Exchange(ref waitRequestOff, 1);
            CheckRequestOff();
        }

        public void Refresh()
        {
            Interlocked.Exchange(ref bothOn, 0);
            CheckBothOn();
        }

        /// <summary>Forgets the current cycle.</summary>
        public void Dispose()
        {
            start = request = false;
            Interlocked.Exchange(ref bothOn, 0);
            Interlocked.Exchange(ref waitRequestOff, 0);
        }
    }

    public class PCRequestHandshake : IPCRequestHandshake
    {
        private readonly Serial serial = new Serial();
        private readonly string requestId, receiveId;
        private int waiting;

        public event DeviceActionEventArgs DeviceActionComplete;

        /// <summary>Not bound to a device; DeviceAction does nothing.</summary>
        public PCRequestHandshake() { }

        internal PCRequestHandshake(Group<Item> group)
        {
            group.ListItems.ForEach(PlcSimulator.Register);
            requestId = group.ListItems.Where(i => i.Type == "Request").Select(i => i.ItemID).FirstOrDefault();
            receiveId = group.ListItems.Where(i => i.Type == "Receive").Select(i => i.ItemID).FirstOrDefault();
            // PLC side: Receive follows the PC's Request.
            PlcSimulator.Answer(requestId, true, receiveId, true);
            PlcSimulator.Answer(requestId, false, receiveId, false);
            PlcSimulator.ValueChanged += id => { if (id == receiveId) CheckReceived(); };
        }

        /// <summary>Request ON; DeviceActionComplete when the PLC has received, then Request OFF.</summary>
        public void DeviceAction()
        {
            if (requestId == null) return;
            Interlocked.Exchange(ref waiting, 1);
            serial.Post(() => { PlcSimulator.Write(requestId, true); CheckReceived(); });
        }

        private void CheckReceived()
        {
            if (Item.ToBool(PlcSimulator.GetValue(receiveId)) && Interlocked.Exchange(ref waiting, 0) == 1)
                serial.Post(() => { PlcSimulator.Write(requestId, false); DeviceActionComplete?.Invoke(this); });
        }

        public void Refresh()
        {
            CheckReceived();
        }

        public void Dispose()
        {
            Interlocked.Exchange(ref waiting, 0);
        }
    }

    public class MonitorDevice : IMonitorDevice
    {
        private readonly Serial serial = new Serial();
        private readonly object sync = new object();
        private bool deviceValue;

        public event DeviceActionEventArgs DeviceActionComplete;

        /// <summary>DeviceActionComplete is raised only when the value changes.</summary>
        public bool DeviceValue
        {
            get { return deviceValue; }
            set
            {
                lock (sync)
                {
                    if (deviceValue == value) return;
                    deviceValue = value;
                }
                serial.Post(() => DeviceActionComplete?.Invoke(value));
            }
        }
    }
}
