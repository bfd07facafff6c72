// Stands in for the device library's OPC client (DeviceServiceEx): the server object that creates
// groups, handshakes and monitors on a channel, the group interface with async read/write and
// data change, the write result, and the holder of the configured channels. The device behind
// it is the in-memory PlcSimulator.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DeviceServiceEx.Device;
using DeviceServiceEx.Handshake;
using DeviceServiceEx.NetWork.ReceiveEvent;

namespace DeviceServiceEx
{
    /// <summary>The configured channels (loaded by the program).</summary>
    public class DeviceService
    {
        public List<Channel<Group<Item>>> ListItems { get; set; } = new List<Channel<Group<Item>>>();
    }

    /// <summary>Result of a synchronous write request.</summary>
    public class ResultInfo
    {
        /// <summary>True when the write was accepted.</summary>
        public bool suceess { get; set; }
    }

    /// <summary>OPC server connection: creates groups, handshakes and monitors.</summary>
    public class IOPCServer
    {
        public IOPCGroup CreateGroup(Channel<Group<Item>> channel, string groupName)
        {
            return CreateGroup(channel, groupName, null);
        }

        public IOPCGroup CreateGroup(Channel<Group<Item>> channel, string groupName, DataChangeEventHandler onChange)
        {
            return new OPCGroup(Copy(channel, groupName), onChange);
        }

        /// <summary>Creates a group built by hand; its ItemIDs are full IDs.</summary>
        public IOPCGroup CreateGroup(Group<Item> group, DataChangeEventHandler onChange)
        {
            return new OPCGroup(group, onChange);
        }

        public IPLCRepuestHandshake CreatePLCRepuestHandshake(Channel<Group<Item>> channel, string groupName)
        {
            return new PLCRepuestHandshake(Copy(channel, groupName));
        }

        public IPCRequestHandshake CreatePCRequestHandshake(Channel<Group<Item>> channel, string groupName)
        {
            return new PCRequestHandshake(Copy(channel, groupName));
        }

        public IMonitorDevice CreateMonitor(string name)
        {
            return new MonitorDevice();
        }

        /// <summary>An own copy of the channel's group, with full item IDs "channel.ItemID".</summary>
        private static Group<Item> Copy(Channel<Group<Item>> channel, string groupName)
        {
            Group<Item> g = channel.ListItems.FirstOrDefault(n => n.Name == groupName);
            if (g == null) throw new ArgumentException("No group " + groupName + " in channel " + channel.Name);
            return new Group<Item>
            {
                Name = g.Name, TransactionID = g.TransactionID, DataChange = g.DataChange, Read = g.Read, Write = g.Write, Sort = g.Sort, UpdateRate = g.UpdateRate,
                ListItems = g.ListItems.Select(i => { Item c = i.Copy(); c.ItemID = channel.Name + "." + i.ItemID; return c; }).ToList()
            };
        }
    }

    /// <summary>A group created on the server.</summary>
    public interface IOPCGroup
    {
        Group<Item> DeviceGroup { get; }
        /// <summary>The group's items, written by AsyncWrite() / AsyncWrite(int).</summary>
        List<Item> GroupItemValues { get; }
        event AsyncWriteCompleteEventHandler AsyncWriteComplete;
        event AsyncReadCompleteEventHandler AsyncReadComplete;
        /// <summary>Writes the items (matched by ClientHandle; null = whole group).</summary>
        void AsyncWrite(Item[] items, object requestHandle);
        ResultInfo AsyncWrite();
        ResultInfo AsyncWrite(int requestHandle);
        /// <summary>Reads the items (null = whole group).</summary>
        void AsyncRead(Item[] items, object requestHandle);
        /// <summary>Sends all current values to the data-change handler again.</summary>
        void Refresh();
        /// <summary>Sets every item's value back to 0.</summary>
        void ResetDeviceGroupValue();
    }

    /// <summary>Runs callbacks one after another on pool threads, after a short device latency.</summary>
    internal class Serial
    {
        private readonly object sync = new object();
        private Task tail = Task.FromResult(0);

        public void Post(Action action)
        {
            lock (sync) tail = tail.ContinueWith(t => { Thread.Sleep(10); action(); }, TaskScheduler.Default);
        }
    }

    internal class OPCGroup : IOPCGroup
    {
        private readonly DataChangeEventHandler onChange;
        private readonly Serial serial = new Serial();

        public Group<Item> DeviceGroup { get; private set; }
        public List<Item> GroupItemValues { get { return DeviceGroup.ListItems; } }
        public event AsyncWriteCompleteEventHandler AsyncWriteComplete;
        public event AsyncReadCompleteEventHandler AsyncReadComplete;

        internal OPCGroup(Group<Item> group, DataChangeEventHandler onChange)
        {
            DeviceGroup = group;
            this.onChange = onChange;
            group.ListItems.ForEach(PlcSimulator.Register);
            if (onChange != null)
            {
                PlcSimulator.ValueChanged += id =>
                {
                    Item[] changed = DeviceGroup.ListItems.Where(i => i.ItemID == id).ToArray();
                    if (changed.Length > 0) Notify(changed);
                };
                Refresh();
            }
        }

        private void Notify(Item[] items)
        {
            serial.Post(() => onChange(DeviceGroup.Name, 0, Read(items)));
        }

        /// <summary>Items with the device's values; unknown items come back bad.</summary>
        private Item[] Read(IEnumerable<Item> items)
        {
            return items.Select(i =>
            {
                Item c = i.Copy();
                string id = IdOf(i);
                c.ResultID = PlcSimulator.Contains(id);
                c.Quality = c.ResultID ? "good" : "bad";
                if (c.ResultID)
                {
                    c.Value = PlcSimulator.GetValue(id);
                    Item own = DeviceGroup.ListItems.FirstOrDefault(x => x.ItemID == id);
                    if (own != null) own.Value = c.Value;
                }
                return c;
            }).ToArray();
        }

        private string IdOf(Item item)
        {
            Item own = DeviceGroup.ListItems.FirstOrDefault(x => x.ClientHandle == item.ClientHandle);
            return own != null ? own.ItemID : item.ItemID;
        }

        public void AsyncWrite(Item[] items, object requestHandle)
        {
            Item[] snapshot = (items ?? DeviceGroup.ListItems.ToArray()).Select(i => i.Copy()).ToArray();
            serial.Post(() =>
            {
                foreach (Item c in snapshot)
                {
                    c.ResultID = PlcSimulator.Write(IdOf(c), c.Value);
                    c.Quality = c.ResultID ? "good" : "bad";
                }
                AsyncWriteComplete?.Invoke(snapshot, requestHandle);
            });
        }

        public ResultInfo AsyncWrite()
        {
            return AsyncWrite(DeviceGroup.TransactionID);
        }

        public ResultInfo AsyncWrite(int requestHandle)
        {
            bool accepted = GroupItemValues.All(i => PlcSimulator.Contains(i.ItemID));
            if (accepted) AsyncWrite(GroupItemValues.ToArray(), requestHandle);
            return new ResultInfo { suceess = accepted };
        }

        public void AsyncRead(Item[] items, object requestHandle)
        {
            Item[] which = items ?? DeviceGroup.ListItems.ToArray();
            serial.Post(() => AsyncReadComplete?.Invoke(Read(which), requestHandle));
        }

        public void Refresh()
        {
            if (onChange != null) Notify(DeviceGroup.ListItems.ToArray());
        }

        public void ResetDeviceGroupValue()
        {
            DeviceGroup.ListItems.ForEach(i => i.Value = 0);
        }
    }
}
