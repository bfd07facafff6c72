using System;
using System.Collections.Generic;
using System.IO;
using AutoScale.BLL;
using OPC.FendaFen.Business.Common.SystemManage.SystemClass;
using OPC.FendaFen.Business.CustomScale;
using OPC.FendaFen.Business.PropertyUI.DProperty;
using Xunit;

/// <summary>
/// A scan goes through BarcodeScanning's decision table against the store of the shipped Data/Store.xml
/// (labels B0010001..B0030001 of parts M001..M003, bins NO.01..NO.24 holding M001..M024).
/// </summary>
public class BarcodeScanningTests
{
    private readonly TanksNotify tanks = new TanksNotify();
    private readonly BarcodeScanning scanning;
    private readonly List<string> completed = new List<string>();

    private readonly string dir;

    public BarcodeScanningTests()
    {
        dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string file = Path.Combine(dir, "Store.xml");
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Store.xml"), file);
        Store.FilePath = file;
        // No scanner on this machine: a port string of another form opens no port, and scans are fed in directly.
        scanning = new BarcodeScanning(tanks, new SystemSetting { ScanBarcodeCOM = "none", OperatorID = "OP01" });
        scanning.ScanBarcodeComplete += (no, isAdd) => completed.Add(no + "," + isAdd);
    }

    private string Scan(string barcode)
    {
        scanning.netBarcode_DataReceived(null, barcode);
        return completed[completed.Count - 1];
    }

    [Fact]
    public void BarcodeOfTheUnlockedBucketIsBookedToIt()
    {
        int added = 0;
        scanning.AddBarcodeComplete += (state, obj) => added = state;
        tanks.TankNotify_NO_02.BucketNoLock = true;

        Assert.Equal("2,False", Scan("B0020001"));
        Assert.Equal(102, added);
        // Booked now: the same label checks as already booked (92).
        Assert.Equal("92,False", Scan("B0020001"));
    }

    [Fact]
    public void BookingThatFailsIsNotReportedAsAdded()
    {
        int added = 0;
        scanning.AddBarcodeComplete += (state, obj) => added = state;
        int scans = completed.Count + 1;
        Scan("X-UNKNOWN");
        // The store is loaded; with its folder gone, saving the booking fails.
        Directory.Delete(dir, true);
        tanks.TankNotify_NO_02.BucketNoLock = true;

        scanning.netBarcode_DataReceived(null, "B0020001");
        Assert.Equal(0, added);
        Assert.Equal(scans, completed.Count);
    }

    [Fact]
    public void OtherBucketUnknownBarcodeAndSeveralOpenBucketsGiveTheirAlarmCodes()
    {
        tanks.TankNotify_NO_02.BucketNoLock = true;
        Assert.Equal("95,False", Scan("B0010001"));
        Assert.Equal("91,False", Scan("X-UNKNOWN"));

        tanks.TankNotify_NO_03.BucketNoLock = true;
        Assert.Equal("96,False", Scan("B0030001"));

        tanks.TankNotify_NO_02.BucketNoLock = false;
        tanks.TankNotify_NO_03.BucketNoLock = false;
        // No bucket open: the check result passes through, a bucket number counts as addable, nothing is booked.
        Assert.Equal("3,True", Scan("B0030001"));
        Assert.Equal("3,True", Scan("B0030001"));
    }

    [Fact]
    public void MalformedPortSettingIsLoggedAndScanningGoesOn()
    {
        string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", DateTime.Now.ToString("yyyyMMdd") + "_OPC.log");
        int before = File.Exists(log) ? File.ReadAllText(log).Length : 0;
        var other = new BarcodeScanning(tanks, new SystemSetting { ScanBarcodeCOM = "COM3,fast,0,8,1" });
        Assert.Contains("FormatException", File.ReadAllText(log).Substring(before));

        string state = null;
        other.ScanBarcodeComplete += (no, isAdd) => state = no + "," + isAdd;
        tanks.TankNotify_NO_01.BucketNoLock = true;
        other.netBarcode_DataReceived(null, "B0010001");
        Assert.Equal("1,False", state);
    }
}
