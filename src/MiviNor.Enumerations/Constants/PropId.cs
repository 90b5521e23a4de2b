using System.CodeDom.Compiler;

namespace MiviNor.Enumerations.Constants
{
    /// <summary>
    /// Ids of the catalogue, machine and material properties; Undefined, Unknown and None all stand for
    /// no property, and All for every property.
    /// </summary>
    [GeneratedCode("Auto Enum from DB Generator", "10")]
    public enum PropId
    {
          All = -1
        , Undefined = 0
        , Unknown = Undefined
        , None = Undefined
        , AllowableConnectionType = 1
        , AlternateCatalogNumber = 2
        , AlternateOrderNumber = 3
        , Area = 4
        , AvailabilityArtwork2D = 5
        , AvailabilityArtworkFemStl = 6
        , AvailabilityArtworkFemStlLight = 7
        , Brand = 8
        , CatalogId = 9
        , CatalogNumber = 10
        , CatalogNumber_Old = 11
        , Catalog_FormFeatures = 12
        , CatalogueLanguageIdList = 13
        , CatalogueTermList = 14
        , CommonName = 15
        , ConfigureCustomTool = 16
        , CustomConfigureColumn = 17
        , CustomToolConfiguration = 18
        , CustomToolFactoryToolTypeID = 19
        , CustomerPartNumber = 20
        , CuttingToolMaterialGrade = 21
        , Description = 22
        , FeatureDescription = 23
        , FormUse_NoncuttingMaterial = 24
        , GarantiedFastestShippingTime = 25
        , Grade = 26
        , GradeCode = 27
        , GradeDescription = 28
        , GradeValue = 29
        , HiddenAbbreviation = 30
        , HiddenProductKey = 31
        , INSERT_GEOMETRY = 32
        , INVENTORY_FILTER = 33
        , INVENTORY_WHERE_IS_FILTER = 34
        , Index = 35
        , InsertSize = 36
        , InventoryInformation = 37
        , ItemID = 38
        , LinkToEngineering = 39
        , MAS_CLASS_VC = 40
        , MachineCostPerHour = 41
        , MachineDescription = 42
        , MachineEfficiency = 43
        , MachineFileName = 44
        , ManufacturerImperial = 45
        , ManufacturerMetric = 46
        , MaterialAlternatesGroups = 47
        , MaterialDescription = 48
        , MaterialGroup = 49
        , MaterialGroupCode = 50
        , MountingType = 51
        , MtconnectAddress = 52
        , Name = 53
        , NcMachineCostPerHour = 54
        , NcMachineDescription = 55
        , NcMachineEfficiency = 56
        , NcMachineMtConnectAddress = 57
        , NcMachineName = 58
        , NcSpindleMaxPower = 59
        , NcSpindleMaxSpeed = 60
        , NcSpindleMaxTorque = 61
        , NcSpindleName = 62
        , NcTurretConnections = 63
        , NcTurretMaxPower = 64
        , NcTurretMaxSpeed = 65
        , NcTurretMaxToolCapacity = 66
        , NcTurretMaxTorque = 67
        , NcTurretName = 68
        , NodeName = 69
        , NominalDiameter = 70
        , Oem = 71
        , OemCode = 72
        , Order = 73
        , OrderNumberValue = 74
        , PartNumber = 75
        , Part_Number_Link = 76
        , PrimaryCatalogNumber = 77
        , ProductCategory = 78
        , ProductDescriptionValue = 79
        , PublisherSuppliedPropertyMapping = 80
        , PumpTypeForToolSearch = 81
        , SelectionInfoImperial = 82
        , Size = 83
        , SpindleMaxPower = 84
        , SpindleMaxSpeed = 85
        , SpindleMaxTorque = 86
        , SpindleName = 87
        , StandardCatalogId = 88
        , Supplier = 89
        , TOOLID = 90
        , TapMinMajDia = 91
        , ThreadPercentage = 92
        , ToleranceMin = 93
        , ToolAttachement2D = 94
        , ToolAttachement3DDetailed = 95
        , ToolAttachement3DLight = 96
        , Tpi = 97
        , TurretConnections = 98
        , TurretMaxPower = 99
        , TurretMaxSpeed = 100
        , TurretMaxToolCapacity = 101
        , TurretMaxTorque = 102
        , TurretName = 103
        , TypeOfThread = 104
        , UseDiameter = 105
        , UseLength = 106
        , UsedOperations = 107
        , Vendor = 108
        , ViewId = 109
        , WorkpieceMaterial = 110
    }
}
