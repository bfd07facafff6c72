// Stands in for the device library's data model (DeviceServiceEx.Device): Item, Group<T>, Channel<T>.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DeviceServiceEx.Device
{
    /// <summary>One device point (PLC address) of a group.</summary>
    public class Item
    {
        public int ClientHandle { get; set; }
        /// <summary>Address relative to the channel; full ID is "channel.ItemID" once the group is created.</summary>
        public string ItemID { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public int Byte { get; set; }
        /// <summary>Real value = DecimalValue / 10^DecimalDigit.</summary>
        public int DecimalDigit { get; set; }
        public object Value { get; set; }
        /// <summary>True when the last read/write of this item succeeded.</summary>
        public bool ResultID { get; set; }
        /// <summary>"good" or "bad".</summary>
        public string Quality { get; set; }

        public bool BooleanValue { get { return ToBool(Value); } }

        /// <summary>The raw integer value.</summary>
        public int DecimalValue
        {
            get
            {
                if (Value == null) return 0;
                if (Value is bool) return (bool)Value ? 1 : 0;
                double d;
                return double.TryParse(Convert.ToString(Value, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
            }
        }

        internal Item Copy() { return (Item)MemberwiseClone(); }

        internal static bool ToBool(object v)
        {
            if (v == null) return false;
            if (v is bool) return (bool)v;
            string s = Convert.ToString(v, CultureInfo.InvariantCulture).Trim();
            bool b;
            if (bool.TryParse(s, out b)) return b;
            double d;
            return double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d) && d != 0;
        }
    }

    /// <summary>A named set of items read/written together.</summary>
    public class Group<T> where T : Item
    {
        public string Name { get; set; }
        public List<T> ListItems { get; set; } = new List<T>();
        /// <summary>Base request handle of the group.</summary>
        public int TransactionID { get; set; }
        public bool DataChange { get; set; }
        public bool Read { get; set; }
        public bool Write { get; set; }
        public int Sort { get; set; }
        public int UpdateRate { get; set; }
    }

    /// <summary>A device connection (PLC) with its groups.</summary>
    public class Channel<T>
    {
        public string Name { get; set; }
        public string LineNo { get; set; }
        public List<T> ListItems { get; set; } = new List<T>();
    }
}
