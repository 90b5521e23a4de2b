#region Auto Enum from DB Generator

using System;
using System.CodeDom.Compiler;

namespace MiviNor.Enumerations.Data
{
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ShippingType
    {
        Undefined = 0,
        Ground = 1,
        TwoDayAir = 2,
        NextDayAir = 3,
        NextDayAirSaver = 4,
        ThreeDay = 5,
    }
}

#endregion
