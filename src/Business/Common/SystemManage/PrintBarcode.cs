/*
 * Describes one label job and sends it to a TSC label printer through the native TSCLib.dll
 * functions declared in BaseTSCPrint. A caller fills a PrintBarcode with the printer name, a copy
 * count, an optional paper setup and lists of text items, linear barcodes and QR codes, and then
 * calls TSCBarcodePrint. That method opens the port, applies the setup, clears the buffer and
 * draws the text. It then draws either the QR codes or the linear barcodes, issues the print
 * command and closes the port. The nested classes hold per-item layout values; the setup and
 * barcode values are strings passed on unchanged to the native calls.
 */
using System;
using System.Collections.Generic;

namespace OPC.FendaFen.Business.Common.SystemManage
{
    #region PrintBarcode
    /// <summary>
    /// A mutable holder plus one print method. The setters do no validation, so bad values only
    /// surface when TSCBarcodePrint sends them to the printer.
    /// </summary>
    public class PrintBarcode
    {
        private string _StationName;//站点名称
        /// <summary>
        /// 站点名称
        /// </summary>
        public string StationName
        {
            set { _StationName = value; }
            get { return _StationName; }
        }
        /// <summary>
        /// Passed as-is to openport. A negative return there makes TSCBarcodePrint throw an
        /// InvalidOperationException whose message includes this value.
        /// </summary>
        private string _PrintName;//打印机名称
        /// <summary>
        /// 打印机名称
        /// </summary>
        public string PrintName
        {
            set { _PrintName = value; }
            get { return _PrintName; }
        }


        /// <summary>
        /// Converted with ToString and sent as the second printlabel argument; for example, 3
        /// becomes "3". Zero or negative values are sent unchanged.
        /// </summary>
        private int _PrintQty;//打印条码个数
        /// <summary>
        /// 打印条码个数
        /// </summary>
        public int PrintQty
        {
            set { _PrintQty = value; }
            get { return _PrintQty; }
        }
        /// <summary>
        /// When left null, TSCBarcodePrint falls back to a fixed set of setup strings instead of
        /// failing.
        /// </summary>
        private PrintBarcode.PrintSetup _printSetup;
        /// <summary>
        /// 条码纸属性
        /// </summary>
        public PrintBarcode.PrintSetup printSetup
        {
            set { _printSetup = value; }
            get { return _printSetup; }
        }
        /// <summary>
        /// Each entry becomes one windowsfont call, in list order. A null or empty list prints no
        /// text.
        /// </summary>
        private List<PrintWord> _printWords;
        /// <summary>
        /// 打印标签上的文字集合
        /// </summary>
        public List<PrintWord> printWords
        {
            set { _printWords = value; }
            get { return _printWords; }
        }
        /// <summary>
        /// Drawn only when print2DCodes is null or empty; otherwise these entries are skipped for
        /// the whole job.
        /// </summary>
        private List<PrintCode> _printCodes;
        /// <summary>
        /// 打印标签上的普通条码集合
        /// </summary>
        public List<PrintCode> printCodes
        {
            set { _printCodes = value; }
            get { return _printCodes; }
        }
        private List<PrintCodeType> _printCodeTypes;
        /// <summary>
        /// 打印标签上的普通条码映射关系
        /// </summary>
        public List<PrintCodeType> printCodeTypes
        {
            set { _printCodeTypes = value; }
            get { return _printCodeTypes; }
        }
        /// <summary>
        /// When this list has at least one entry, it takes precedence over printCodes in
        /// TSCBarcodePrint.
        /// </summary>
        private List<Print2DCode> _print2DCodes;
        /// <summary>
        /// 打印标签上的二维码条码集合
        /// </summary>
        public List<Print2DCode> print2DCodes
        {
            set { _print2DCodes = value; }
            get { return _print2DCodes; }
        }
        private List<Print2DCodeType> _print2DCodeTypes;
        /// <summary>
        /// 打印标签上的二维码条码映射关系
        /// </summary>
        public List<Print2DCodeType> print2DCodeTypes
        {
            set { _print2DCodeTypes = value; }
            get { return _print2DCodeTypes; }
        }

        /// <summary>
        /// 打印条码
        /// </summary>
        public void TSCBarcodePrint()
        {
            // Performs the whole open, setup, clear, draw, print and close sequence in one call,
            // so every property must be set before calling it.
            try
            {
                // openport reports failure with a negative value. Stopping here keeps setup and
                // drawing commands from being sent to a port that did not open.
                if (BaseTSCPrint.openport(PrintName) < 0)
                {
                    throw new InvalidOperationException("Cannot open printer port: " + PrintName);
                }
                if (printSetup != null)
                {
                    // The seven strings go to setup in positional order: width, height, speed,
                    // density, sensor, vertical, pchar. None is parsed or checked here.
                    BaseTSCPrint.setup(printSetup.Width, printSetup.Height, printSetup.Speed, printSetup.Density, printSetup.Sensor, printSetup.Vertical, printSetup.Pchar);
                }
                else
                {
                    // Fallback when no setup object was supplied. Using the same positional order,
                    // it sends width "76", height "38", speed "4", density "8", sensor "0",
                    // vertical "3" and pchar "0".
                    BaseTSCPrint.setup("76", "38", "4", "8", "0", "3", "0");
                }
                // Runs after setup and before any drawing, so the text and codes below are added
                // to a freshly cleared buffer.
                BaseTSCPrint.clearbuffer();
                // A null list is skipped, and an empty list runs the loop zero times, so text on
                // the label is optional.
                if (printWords != null)
                {
                    foreach (PrintWord printWord in printWords)
                    {
                        // Position and font options are ints that go directly to windowsfont.
                        // Content supplies the drawn text.
                        BaseTSCPrint.windowsfont(printWord.X, printWord.Y, printWord.FontHeight, printWord.Rotation, printWord.FontStype, printWord.FontUnderLine, printWord.FaceName, printWord.Content);
                    }
                }
                
                string cmd;
                // QR codes and linear barcodes are exclusive within one job. If this list has any
                // entry, printCodes is never drawn, even when it is filled.
                if (print2DCodes != null && print2DCodes.Count > 0)
                {
                    // One raw command is sent per entry, in list order.
                    foreach (Print2DCode printCode in print2DCodes)
                    {
                        cmd = string.Empty;
                        // Each double quote in the content becomes the sequence \["] so it cannot
                        // close the quoted data argument of the command. A null Code stays null.
                        string code = printCode.Code == null ? null : printCode.Code.Replace("\"", "\\[\"]");
                        // X, Y and Height are inserted verbatim between fixed letters and options.
                        // Example: X "10", Y "20", Height "4" and code ABC give QRCODE
                        // 10,20,L,4,A,0,M2,S3,"ABC". A null code formats as empty text, which
                        // leaves "" at the end.
                        cmd = string.Format("QRCODE {0},{1},L,{2},A,0,M2,S3,\"{3}\"", printCode.X, printCode.Y, printCode.Height, code);
                        // The QR code is sent as a raw command string rather than through a
                        // dedicated wrapper function.
                        BaseTSCPrint.sendcommand(cmd);
                    }
                }
                else if (printCodes != null && printCodes.Count > 0)
                {
                    // Reached only when print2DCodes is null or empty and this list has at least
                    // one entry.
                    foreach (PrintCode printCode in printCodes)
                    {
                        // All nine values are strings passed in the declared parameter order with
                        // no conversion. Unlike QR content, Code is not escaped.
                        BaseTSCPrint.barcode(printCode.X, printCode.Y, printCode.CodeType, printCode.Height, printCode.Readable, printCode.Rotation, printCode.Narrow, printCode.Wide, printCode.Code);
                    }
                }
                // Issued once, after every item is drawn. The first argument is fixed at "1" and
                // the second carries the copy count from PrintQty.
                BaseTSCPrint.printlabel("1", PrintQty.ToString());
                // Closes the port opened at the start, after the print command has been sent.
                BaseTSCPrint.closeport();
            }
            catch
            {
                // Rethrows with the original stack trace, so the InvalidOperationException above,
                // or any error from the native calls, reaches the caller unchanged.
                throw;
            }
        }



        /// <summary>
        /// 打印标签基本设置属性
        /// </summary>
        public class PrintSetup
        {
            /// <summary>
            /// Width through Pchar are stored as strings because setup takes strings. They are
            /// handed over exactly as assigned.
            /// </summary>
            private string _Width;
            /// <summary>
            /// 标签长度
            /// </summary>
            public string Width
            {
                get { return _Width; }
                set { _Width = value; }
            }
            private string _Height;
            /// <summary>
            /// 标签宽度
            /// </summary>
            public string Height
            {
                get { return _Height; }
                set { _Height = value; }
            }
            private string _Speed;
            /// <summary>
            /// 打印机设置打印的速度
            /// 值:最低值是0,最大值如下：DT：2~8,TT：2~15
            /// 说明: DT是直打机型  TT是碳带机型
            /// </summary>
            public string Speed
            {
                get { return _Speed; }
                set { _Speed = value; }
            }
            private string _Density;
            /// <summary>
            /// 打印机设置打印的密度。
            /// 值:0-15
            /// 说明:数值越大颜色越深,数值越小颜色越淡，也就是说颜色越深
            /// 打印出来的字体越粗，颜色越淡打印出来的字体越细，最小值是0,
            /// 最大值是15
            /// </summary>
            public string Density
            {
                get { return _Density; }
                set { _Density = value; }
            }
            private string _Sensor;
            /// <summary>
            /// 打印的标签是什么类型的，是连续不中断的(0),还是有空隙的间隔纸条(1)
            /// </summary>
            public string Sensor
            {
                get { return _Sensor; }
                set { _Sensor = value; }
            }
            private string _Vertical;
            /// <summary>
            /// 打印纸条之间的垂直的间隙,最小的值是0,最大值就是这个打印纸条的高度
            /// 如果间隙off, 那么这个值直接写0
            /// </summary>
            public string Vertical
            {
                get { return _Vertical; }
                set { _Vertical = value; }
            }

            private string _Pchar;
            /// <summary>
            /// 暂时不明
            /// </summary>
            public string Pchar
            {
                get { return _Pchar; }
                set { _Pchar = value; }
            }
        }

        /// <summary>
        /// Text item drawn with windowsfont. Unlike the barcode classes, its position and style
        /// fields are ints, matching that native signature.
        /// </summary>
        public class PrintWord
        {
            /// <summary>
            /// Passed as the first windowsfont argument with no unit conversion.
            /// </summary>
            private int _X;
            /// <summary>
            /// x轴位置
            /// </summary>
            public int X
            {
                get { return _X; }
                set { _X = value; }
            }

            private int _Y;
            /// <summary>
            /// y轴位置
            /// </summary>
            public int Y
            {
                get { return _Y; }
                set { _Y = value; }
            }

            private int _FontHeight;
            /// <summary>
            /// 字体高度
            /// </summary>
            public int FontHeight
            {
                get { return _FontHeight; }
                set { _FontHeight = value; }
            }

            private int _Rotation;
            /// <summary>
            /// 选择器
            /// </summary>
            public int Rotation
            {
                get { return _Rotation; }
                set { _Rotation = value; }
            }

            private int _FontStype;
            /// <summary>
            /// 是否加粗
            /// </summary>
            public int FontStype
            {
                get { return _FontStype; }
                set { _FontStype = value; }
            }

            private int _FontUnderLine;
            /// <summary>
            /// 是否加下划线
            /// </summary>
            public int FontUnderLine
            {
                get { return _FontUnderLine; }
                set { _FontUnderLine = value; }
            }

            private string _FaceName;
            /// <summary>
            /// 字体
            /// </summary>
            public string FaceName
            {
                get { return _FaceName; }
                set { _FaceName = value; }
            }

            private string _Content;
            /// <summary>
            /// 打印内容
            /// </summary>
            public string Content
            {
                get { return _Content; }
                set { _Content = value; }
            }

            private string _Text;
            /// <summary>
            /// 打印文字
            /// </summary>
            public string Text
            {
                get { return _Text; }
                set { _Text = value; }
            }
            private string _Key;
            /// <summary>
            /// 打印key值
            /// </summary>
            public string Key
            {
                get { return _Key; }
                set { _Key = value; }
            }
        }

        /// <summary>
        /// 打印标签
        /// </summary>
        public class PrintCode
        {
            /// <summary>
            /// Every field here is a string because the barcode import takes strings. Numeric
            /// values must already be written as text.
            /// </summary>
            private string _X;
            /// <summary>
            /// x轴位置
            /// </summary>
            public string X
            {
                get { return _X; }
                set { _X = value; }
            }
            private string _Y;
            /// <summary>
            /// Y轴位置
            /// </summary>
            public string Y
            {
                get { return _Y; }
                set { _Y = value; }
            }
            private string _CodeType;
            /// <summary>
            /// 条码类型
            /// </summary>
            public string CodeType
            {
                get { return _CodeType; }
                set { _CodeType = value; }
            }
            private string _Height;
            /// <summary>
            /// 条码高度
            /// </summary>
            public string Height
            {
                get { return _Height; }
                set { _Height = value; }
            }
            /// <summary>
            /// 是否可读 0为不可读 1为可读
            /// </summary>

            private string _Readable;
            public string Readable
            {
                get { return _Readable; }
                set { _Readable = value; }
            }
            private string _Rotation;
            /// <summary>
            /// 选择器
            /// </summary>
            public string Rotation
            {
                get { return _Rotation; }
                set { _Rotation = value; }
            }
            private string _Narrow;
            /// <summary>
            /// 窄条因子 一般来说 Narrow < Wide
            /// </summary>
            public string Narrow
            {
                get { return _Narrow; }
                set { _Narrow = value; }
            }
            private string _Wide;
            /// <summary>
            /// 宽条因子
            /// </summary>
            public string Wide
            {
                get { return _Wide; }
                set { _Wide = value; }
            }
            private string _Text;
            /// <summary>
            /// 打印文字
            /// </summary>
            public string Text
            {
                get { return _Text; }
                set { _Text = value; }
            }
            private string _Code;
            /// <summary>
            /// 打印内容
            /// </summary>
            public string Code
            {
                get { return _Code; }
                set { _Code = value; }
            }
        }
        /// <summary>
        /// 打印标签条码映射关系
        /// </summary>
        public class PrintCodeType
        {
            private int _Order;
            /// <summary>
            /// 打印条码的顺序
            /// </summary>
            public int Order
            {
                get { return _Order; }
                set { _Order = value; }
            }
            private bool _ValidFlag;
            /// <summary>
            /// 打印条码是否为空
            /// </summary>
            public bool ValidFlag
            {
                get { return _ValidFlag; }
                set { _ValidFlag = value; }
            }
            private bool _BarcodeFlag;
            /// <summary>
            /// 是否是条码类型
            /// </summary>
            public bool BarcodeFlag
            {
                get { return _BarcodeFlag; }
                set { _BarcodeFlag = value; }
            }
            private int _Length;
            /// <summary>
            /// 打印条码长度
            /// </summary>
            public int Length
            {
                get { return _Length; }
                set { _Length = value; }
            }
            private string _Format;
            /// <summary>
            /// 打印条码的格式
            /// </summary>
            public string Format
            {
                get { return _Format; }
                set { _Format = value; }
            }
            private string _Type;
            /// <summary>
            /// 打印条码的类型
            /// </summary>
            public string Type
            {
                get { return _Type; }
                set { _Type = value; }
            }
            private string _Text;
            /// <summary>
            /// 打印文字
            /// </summary>
            public string Text
            {
                get { return _Text; }
                set { _Text = value; }
            }
        }

        /// <summary>
        /// 打印标签二维码
        /// </summary>
        public class Print2DCode
        {
            /// <summary>
            /// QR item whose X, Y and Height are written verbatim into the QRCODE command string,
            /// so they must already be valid command text.
            /// </summary>
            private string _X;
            /// <summary>
            /// x轴位置
            /// </summary>
            public string X
            {
                get { return _X; }
                set { _X = value; }
            }
            private string _Y;
            /// <summary>
            /// Y轴位置
            /// </summary>
            public string Y
            {
                get { return _Y; }
                set { _Y = value; }
            }
            /// <summary>
            /// Fills the numeric slot after the L letter in the QRCODE command built by
            /// TSCBarcodePrint.
            /// </summary>
            private string _Height;
            /// <summary>
            /// 条码高度
            /// </summary>
            public string Height
            {
                get { return _Height; }
                set { _Height = value; }
            }

            private string _Code;
            /// <summary>
            /// 打印内容
            /// </summary>
            public string Code
            {
                get { return _Code; }
                set { _Code = value; }
            }
        }

        /// <summary>
        /// 打印标签条码映射关系
        /// </summary>
        public class Print2DCodeType
        {
            private int _Order;
            /// <summary>
            /// 打印条码的顺序
            /// </summary>
            public int Order
            {
                get { return _Order; }
                set { _Order = value; }
            }
            private bool _ValidFlag;
            /// <summary>
            /// 打印条码是否为空
            /// </summary>
            public bool ValidFlag
            {
                get { return _ValidFlag; }
                set { _ValidFlag = value; }
            }
            private int _Length;
            /// <summary>
            /// 打印条码长度
            /// </summary>
            public int Length
            {
                get { return _Length; }
                set { _Length = value; }
            }
            private string _Format;
            /// <summary>
            /// 打印条码的格式
            /// </summary>
            public string Format
            {
                get { return _Format; }
                set { _Format = value; }
            }
            private string _Type;
            /// <summary>
            /// 打印条码的类型
            /// </summary>
            public string Type
            {
                get { return _Type; }
                set { _Type = value; }
            }
            private string _Text;
            /// <summary>
            /// 打印文字
            /// </summary>
            public string Text
            {
                get { return _Text; }
                set { _Text = value; }
            }
        }
    }
    #endregion PrintBarcode

    #region BaseTSCPrint
    /// <summary>
    /// Static P/Invoke bindings to TSCLib.dll. The DLL is loaded on the first call, and a missing
    /// file surfaces as DllNotFoundException at that call. No CharSet is given, so string arguments
    /// are marshaled as ANSI on .NET Framework.
    /// </summary>
    public class BaseTSCPrint
    {
        /// <summary>
        /// 这个函数的作用是让打印机和电脑连接上
        /// </summary>
        /// <param name="port">这个参数就是配置打印机的时候那个“打印到此端口”选项显示的值</param>
        /// <returns>0:success -1:failure</returns>
        [System.Runtime.InteropServices.DllImport("TSCLib.dll", EntryPoint = "openport")]
        public static extern int openport(string port);
        /// <summary>
        /// 和打印机断开telnet连接
        /// </summary>
        /// <returns>0:success -1:failure</returns>
        [System.Runtime.InteropServices.DllImport("TSCLib.dll", EntryPoint = "closeport")]
        public static extern int closeport();
        /// <summary>
        /// 这个是制造商给我们弹出的Dll的详细信息 不理睬
        /// </summary>
        /// <returns>0:success -1:failure</returns>
        [System.Runtime.InteropServices.DllImport("TSCLib.dll", EntryPoint = "about")]
        public static extern int about();
        /// <summary>
        /// 在开始打印前，你应告诉打印机打印条码的基本设置 例如 条码纸的大小 打印密度 
        /// o:success -1:failure
        /// </summary>
        /// <param name="width">标签长度</param>
        /// <param name="height">标签宽度</param>
        /// <param name="speed">打印机设置打印的速度,值:最低值是0,最大值如下：DT：2~8,TT：2~15。说明: DT是直打机型  TT是碳带机型</param>
        /// <param name="density">打印机设置打印的密度。值:0-15。说明:数值越大颜色越深,数值越小颜色越淡，也就是说颜色越深
        /// 打印出来的字体越粗，颜色越淡打印出来的字体越细，最小值是0,最大值是15</param>
        /// <param name="sensor">打印的标签是什么类型的，是连续不中断的(0),还是有空隙的间隔纸条(1)</param>
        /// <param name="vertical">打印纸条之间的垂直的间隙,最小的值是0,最大值就是这个打印纸条的高度
        /// 如果间隙off, 那么这个值直接写0</param>
        /// <param name="pchar">暂时不明</param>
        /// <returns>0:success -1:failure</returns>
        [System.Runtime.InteropServices.DllImport("TSCLib.dll", EntryPoint = "setup")]
        public static extern int setup(string width, string height, string speed, string density, string sensor, string vertical, string pchar);
        /// <summary>
        /// 清理数据缓存区
        /// 如果这样那么打印机按上一个配置打印机的参数进行打印,打印输出
        /// 我们正经常需要的是打印和以前不同配置的条码出来，所以也就需要这个方法了。
        /// 其实这个方法是“清理数据缓存区”，意会就可以了
        /// </summary>
        ///0:success -1:failure
        [System.Runtime.InteropServices.DllImport("TSCLib.dll", EntryPoint = "clearbuffer")]
        public static extern int clearbuffer();
        /// <summary>
        /// 这是一个很重要的方法，调用这个方法的最大作用就是在打印机这里创建了一个需要被打印的条码。但是如果没有被打印的话那么如果清理了数据缓存或者改变了打印机的配置，那么之前已经创建了的条码也会被移除
        /// </summary>
        /// <param name="x">x轴位置</param>
        /// <param name="y">y轴位置</param>
        /// <param name="codeType">条码类型</param>
        /// <param name="height">条码高度</param>
        /// <param name="readable">是否可读 0为不可读 1为可读</param>
        /// <param name="rotation">选择器</param>
        /// <param name="narrow">窄条因子 一般来说 Narrow < Wide </param>
        /// <param name="wide">宽条因子</param>
        /// <param name="code">条码的值</param>
        /// <returns> 0:success -1:failure</returns>
        [System.Runtime.InteropServices.DllImport("TSCLib.dll", EntryPoint = "barcode")]
        public static extern int barcode(string x, string y, string codeType, string height, string readable, string rotation, string narrow, string wide, string code);
        /// <summary>
        /// 打印文字
        /// </summary>
        /// <param name="x">x轴位置</param>
        /// <param name="y">y轴位置</param>
        /// <param name="fontName">字体名称</param>
        /// <param name="rotation">旋转</param>
        /// <param name="xmul">x轴摆动</param>
        /// <param name="ymul">y轴摆动</param>
        /// <param name="content">打印内容</param>
        /// <returns>0:success -1:failure</returns>
        [System.Runtime.InteropServices.DllImport("TSCLib.dll", EntryPoint = "printerfont")]
        public static extern int printerfont(string x, string y, string fontName, string rotation, string xmul, string ymul, string content);
        /// <summary>
        /// 打印文字
        /// </summary>
        /// <param name="x">x轴位置</param>
        /// <param name="y">y轴位置</param>
        /// <param name="fontHeight">字体高度</param>
        /// <param name="rotation">旋转</param>
        /// <param name="fontStyle">是否加粗 0正常 1加粗</param>
        /// <param name="fontUnderline">是否加下划线  0正常 1加下划线</param>
        /// <param name="faceName">字体</param>
        /// <param name="content">打印内容</param>
        [System.Runtime.InteropServices.DllImport("TSCLib.dll", EntryPoint = "windowsfont")]
        public static extern int windowsfont(int x, int y, int fontHeight, int rotation, int fontStyle, int fontUnderline, string faceName, string content);
        /// <summary>
        /// 发送打印命令
        /// </summary>
        /// <param name="command">QRCODE</param>
        /// <returns>0:success -1:failure</returns>
        [System.Runtime.InteropServices.DllImport("TSCLib.dll", EntryPoint = "sendcommand")]
        public static extern int sendcommand(string command);

        [System.Runtime.InteropServices.DllImport("TSCLib.dll", EntryPoint = "downloadpcx")]
        public static extern int downloadpcx(string a, string b);

        /// <summary>
        /// 发送打印动作的命令
        /// </summary>
        [System.Runtime.InteropServices.DllImport("TSCLib.dll", EntryPoint = "printlabel")]
        public static extern int printlabel(string a, string b);

        [System.Runtime.InteropServices.DllImport("TSCLib.dll", EntryPoint = "formfeed")]
        public static extern int formfeed();

        [System.Runtime.InteropServices.DllImport("TSCLib.dll", EntryPoint = "nobackfeed")]
        public static extern int nobackfeed();
    }
    #endregion BaseTSCPrint

    #region RealTimeValue
    /// <summary>
    /// 实时值
    /// </summary>
    public class RealTimeValue
    {

    }
    #endregion RealTimeValue
}
