/*
 * Checks the printer command lines that PrintBarcode.TSCBarcodePrint sends for a label with one
 * text and one barcode, printed twice. A temporary file serves as the printer port, so the lines
 * can be read back. A port that cannot be opened must surface as InvalidOperationException. A
 * label with 2D codes must print QRCODE lines instead of any BARCODE line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OPC.FendaFen.Business.Common.SystemManage;
using Xunit;

/// <summary>
/// TSCBarcodePrint drives the printer through TSCLib; here the printer stand-in (stubs/TSCLib) writes what it
/// receives to the file named as the printer's port.
/// </summary>
public class PrintBarcodeTests
{
    private static PrintBarcode Label(string port)
    {
        return new PrintBarcode
        {
            PrintName = port,
            PrintQty = 2,
            printWords = new List<PrintBarcode.PrintWord> { new PrintBarcode.PrintWord { X = 10, Y = 20, FontHeight = 24, FaceName = "Arial", Content = "WO U0001" } },
            printCodes = new List<PrintBarcode.PrintCode> { new PrintBarcode.PrintCode { X = "10", Y = "60", CodeType = "128", Height = "40", Readable = "1", Rotation = "0", Narrow = "2", Wide = "2", Code = "U0001-01" } }
        };
    }

    [Fact]
    public void LabelSendsItsWordsAndCodesToThePrinter()
    {
        string port = Path.GetTempFileName();
        Label(port).TSCBarcodePrint();

        // No label field sets size, speed, density or gap. PrintQty 2 becomes the second number of
        // PRINT 1,2.
        Assert.Equal(new[]
        {
            "SIZE 76 mm,38 mm", "SPEED 4", "DENSITY 8", "GAP 3 mm,0 mm", "CLS",
            "WINDOWSFONT 10,20,24,0,0,0,\"Arial\",\"WO U0001\"",
            "BARCODE 10,60,\"128\",40,1,0,2,2,\"U0001-01\"",
            "PRINT 1,2"
        }, File.ReadAllLines(port));
    }

    [Fact]
    public void PortThatCannotOpenIsReported()
    {
        // The random folder is never created, so the port file cannot be opened.
        string port = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "port");
        Assert.Throws<InvalidOperationException>(() => Label(port).TSCBarcodePrint());
    }

    [Fact]
    public void QRCodeReplacesTheBarcodesAndEscapesQuotes()
    {
        string port = Path.GetTempFileName();
        PrintBarcode label = Label(port);
        label.print2DCodes = new List<PrintBarcode.Print2DCode> { new PrintBarcode.Print2DCode { X = "200", Y = "20", Height = "4", Code = "A\"B" } };
        label.TSCBarcodePrint();

        string[] lines = File.ReadAllLines(port);
        // The double quote inside the code is written as \["] within the quoted data.
        Assert.Contains("QRCODE 200,20,L,4,A,0,M2,S3,\"A\\[\"]B\"", lines);
        Assert.DoesNotContain(lines, l => l.StartsWith("BARCODE"));
    }
}
