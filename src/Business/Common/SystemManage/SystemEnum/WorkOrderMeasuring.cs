/*
 * Work-order measuring stages, with values stepping by ten from 0 to 40.
 */
namespace OPC.FendaFen.Business.Common.SystemManage.SystemEnum
{
    public enum WorkOrderMeasuring
    {
        IDEL = 0,
        WaitDownLoadFormula = 10,
        DownLoadFormulaComplete = 20,
        Measuring = 30,
        MeasurementComplete = 40,
    }
}
