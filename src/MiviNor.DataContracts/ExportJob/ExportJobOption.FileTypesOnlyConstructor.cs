/*
 * Declares ICloneable on ExportJobOption and adds a constructor that takes file types but no enum
 * values.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using MiviNor.Enumerations.Shop;
using MiviNor.DataContractsInterface.ExportJob;
using System;

namespace MiviNor.DataContracts.ExportJob
{
  public partial class ExportJobOption : ICloneable
  {



    public ExportJobOption(
      string name,
      long optionId,
      ExportJobOptionGroup groupType,
      bool isSelected,
      IList<IFileTypeOption> fileTypes = null)
    {
      Name = name;
      OptionId = optionId;
      GroupType = groupType;
      IsSelected = isSelected;
      // EnumValues is never assigned here, so it stays null and Clone carries that null on.
      FileTypes = fileTypes;
    }
  }
}
