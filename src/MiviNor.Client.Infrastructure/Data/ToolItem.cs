/*
 * WPF tool entry that adds an ImageSource icon to ToolItemBase and passes the exception handler to
 * its constructor.
 */
using System;
using MiviNor.Common.Core;
using MiviNor.Client.Serializable.Api;
using MiviNor.Enumerations.Constants;
using System.Windows.Media;

namespace MiviNor.Client.Infrastructure.Data
{
    public class ToolItem : ToolItemBase
    {
        public ToolItem(Action<Exception> exceptionHandler)
            :base(exceptionHandler)
        { }

        public ImageSource Icon { get; set; }
    }
}
