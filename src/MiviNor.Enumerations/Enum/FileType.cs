namespace MiviNor.Enumerations.Enum
{
    #region Auto Enum from DB Generator

    using System;
    using System.CodeDom.Compiler;

    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum FileType
    {
        Undefined = 0,
        PRT = 1,
        JT = 2,
        STP = 3,
        IGS = 4,
        XT = 7,
        DXF = 8,
        STL = 9,
        DWG = 10,
        GDML = 11,
        SVG = 12,
        PNG = 13,
        PDF = 14,
        PLY = 15,
        XML = 16,
        MCVF = 17,
        GLTF = 18,
        undefined = Undefined,
        NotDefined = Undefined,
        None = Undefined,
        Unknown = Undefined,
        SvgProfile = 19,
        Step = 20,
        Stl = STL,
        NONE = Undefined,
        Pdf = PDF,
        Dxf = DXF,
        Dwg = DWG,
        Svg = SVG,
        Gdml = GDML,
    }

    #endregion Auto Enum from DB Generator
}
