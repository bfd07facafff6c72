/*
 * Builds the OPC channel tree from an XML file: each Channel element becomes a channel holding its
 * Group elements, and each group holds its Item elements, in file order. Load only returns the new
 * DeviceService; the static fields are holders that other code fills and shares.
 */
using System.Xml.Linq;
using DeviceServiceEx;
using DeviceServiceEx.Device;

namespace OPC.FendaFen.Business.Common.SystemManage.SystemClass
{
    /// <summary>
    /// OPC 设备服务与通道配置（Config\OPCChannel.xml，与程序同目录）
    /// </summary>
    public static class OPCSystemSetting
    {
        /// <summary> OPC设备服务包 </summary>
        public static IOPCServer IOPCServer = new IOPCServer();

        /// <summary> OPC设备连接通道列表（启动时由 Load 读入） </summary>
        public static DeviceServiceEx.DeviceService IDeviceService;

        /// <summary>
        /// 读取通道配置：Channel / Group / Item
        /// </summary>
        public static DeviceServiceEx.DeviceService Load(string path)
        {
            DeviceServiceEx.DeviceService deviceService = new DeviceServiceEx.DeviceService();
            // Only direct Channel children of the root are read; other element names are skipped,
            // and a root with no Channel elements yields a service with no channels.
            foreach (XElement c in XDocument.Load(path).Root.Elements("Channel"))
            {
                Channel<Group<Item>> channel = new Channel<Group<Item>> { Name = (string)c.Attribute("Name"), LineNo = (string)c.Attribute("LineNo") };
                foreach (XElement g in c.Elements("Group"))
                {
                    // A missing TransactionID attribute reads as 0 through the nullable cast
                    // instead of throwing.
                    Group<Item> group = new Group<Item> { Name = (string)g.Attribute("Name"), TransactionID = (int?)g.Attribute("TransactionID") ?? 0 };
                    foreach (XElement i in g.Elements("Item"))
                    {
                        // ClientHandle is cast to a plain int, so an Item without it throws and
                        // ends the whole load; missing string attributes become null and
                        // DecimalDigit falls back to 0.
                        group.ListItems.Add(new Item
                        {
                            ClientHandle = (int)i.Attribute("ClientHandle"),
                            ItemID = (string)i.Attribute("ItemID"),
                            Name = (string)i.Attribute("Name"),
                            Type = (string)i.Attribute("Type"),
                            DecimalDigit = (int?)i.Attribute("DecimalDigit") ?? 0,
                            Value = (string)i.Attribute("Value")
                        });
                    }
                    channel.ListItems.Add(group);
                }
                deviceService.ListItems.Add(channel);
            }
            return deviceService;
        }
    }
}
