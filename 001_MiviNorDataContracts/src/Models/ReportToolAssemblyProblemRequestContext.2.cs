using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.Models
{
    [KnownType(typeof(User.UserInfo))]
    public partial class ReportToolAssemblyProblemRequestContext
    {
    }
}
