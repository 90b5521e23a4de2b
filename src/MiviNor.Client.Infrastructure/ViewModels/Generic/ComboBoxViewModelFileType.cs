/*
 * Gives the combo box over file types a type of its own, using the base constructor without a
 * selection-changed action.
 */
namespace MiviNor.Client.Infrastructure.ViewModels.Generic
{
    using System;
    using System.Collections.Generic;
    using MiviNor.Enumerations.Enum;

    public class ComboBoxViewModelFileType : ComboBoxViewModel<FileType>
    {
        public ComboBoxViewModelFileType(IEnumerable<Tuple<FileType, string>> items, string automationId)
            : base(items, automationId)
        {
        }
    }
}
