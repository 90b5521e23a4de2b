#region Auto Enum from DB Generator

using System;
using System.CodeDom.Compiler;

namespace MiviNor.Enumerations.Data
{
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum UnitGroup
    {
        Undefined = 0,
        MaterialHardness = 1,
        MaterialCuttingStiffness = 2,
        MaterialDampingWavelength = 3,
    }
}

#endregion
