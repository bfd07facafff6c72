// Stands in for the PLC (the device behind the OPC server): a plain in-memory table of item
// values keyed by full item ID ("channel.ItemID"), with the PLC's handshake answers and a
// heartbeat tag. Nothing is sent anywhere.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace DeviceServiceEx.Device
{
    /// <summary>In-memory PLC stand-in.</summary>
    public static class PlcSimulator
    {
        private static readonly object sync = new object();
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        /// <summary>PLC answers: when item X is written with value v, the PLC sets item Y to w.</summary>
        private static readonly List<Tuple<string, bool, string, bool>> answers = new List<Tuple<string, bool, string, bool>>();
        private static readonly List<string> heartbeats = new List<string>();
        private static Timer heartbeatTimer;
        private static int heartbeat;

        /// <summary>Raised (on the changing thread) with the full item ID whose value changed.</summary>
        public static event Action<string> ValueChanged;

        /// <summary>Makes an item known to the PLC; its configured Value is the start value. Type "Heartbeat" ticks every second.</summary>
        internal static void Register(Item item)
        {
            if (string.IsNullOrEmpty(item.ItemID)) return;
            lock (sync)
            {
                if (!values.ContainsKey(item.ItemID)) values[item.ItemID] = item.Value;
                if (item.Type == "Heartbeat" && !heartbeats.Contains(item.ItemID))
                {
                    heartbeats.Add(item.ItemID);
                    if (heartbeatTimer == null)
                        heartbeatTimer = new Timer(s => { foreach (string id in heartbeats.ToArray()) SetValue(id, Interlocked.Increment(ref heartbeat)); }, null, 1000, 1000);
                }
            }
        }

        internal static void Answer(string itemId, bool value, string thenItemId, bool thenValue)
        {
            if (itemId != null && thenItemId != null)
                lock (sync) answers.Add(Tuple.Create(itemId, value, thenItemId, thenValue));
        }

        /// <summary>True when the PLC has this item.</summary>
        public static bool Contains(string itemId)
        {
            lock (sync) return itemId != null && values.ContainsKey(itemId);
        }

        /// <summary>The PLC's current value of an item (null if unknown).</summary>
        public static object GetValue(string itemId)
        {
            object v;
            lock (sync) values.TryGetValue(itemId ?? "", out v);
            return v;
        }

        /// <summary>Sets a PLC-side value; subscribed groups see the change.</summary>
        public static void SetValue(string itemId, object value)
        {
            lock (sync)
            {
                object old;
                if (values.TryGetValue(itemId, out old) && Equals(old, value)) return;
                values[itemId] = value;
            }
            ValueChanged?.Invoke(itemId);
        }

        /// <summary>A write from the PC: stores the value and lets the PLC answer handshakes.</summary>
        internal static bool Write(string itemId, object value)
        {
            if (!Contains(itemId)) return false;
            SetValue(itemId, value);
            Tuple<string, bool, string, bool>[] due;
            lock (sync) due = answers.Where(a => a.Item1 == itemId && a.Item2 == Item.ToBool(value)).ToArray();
            foreach (var a in due) SetValue(a.Item3, a.Item4);
            return true;
        }
    }
}
