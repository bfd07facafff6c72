/*
 * Checks that a MeasuringFlag change on one tank reaches the TanksNotify container's
 * MeasuringFlagChangeEvent with the new flag, the tank number and a null third argument, and that
 * unchanged values and changes made before subscribing raise nothing.
 */
using System.Collections.Generic;
using OPC.FendaFen.Business.PropertyUI.DProperty;
using Xunit;

public class NotifyTests
{
    [Fact]
    public void TankMeasuringFlagChangeReachesTheContainerWithItsNumber()
    {
        var tanks = new TanksNotify();
        tanks.TankNotify_NO_07.MeasuringFlag = true; // no listener yet: dropped
        var got = new List<string>();
        tanks.MeasuringFlagChangeEvent += (flag, no, obj) => got.Add(flag + "," + no + "," + (obj == null));

        tanks.TankNotify_NO_48.MeasuringFlag = true;
        tanks.TankNotify_NO_48.MeasuringFlag = true; // unchanged: nothing raised
        tanks.TankNotify_NO_07.MeasuringFlag = false;

        // NO_07 was already true from the unheard set, so setting it false is still a change and
        // is reported.
        Assert.Equal(new[] { "True,48,True", "False,7,True" }, got);
    }
}
