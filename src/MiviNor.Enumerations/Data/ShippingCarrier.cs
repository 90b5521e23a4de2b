#region Auto Enum from DB Generator

using System;
using System.CodeDom.Compiler;

namespace MiviNor.Enumerations.Data
{
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum ShippingCarrier
    {
        Undefined = 0,
        Ups = 1,
        Fedex = 2,
        Dhl = 3,
    }
}

#endregion
