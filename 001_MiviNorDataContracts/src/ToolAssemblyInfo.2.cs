using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(MiviNor.DataContracts.FeedAndSpeed.FeedAndSpeedCalculationInfo))]
    public partial class ToolAssemblyInfo
    {
    }
}
