/*
 * Template selectors that render a column value as a text cell, using either its default string
 * form, a composite format string, or a typed conversion function; all of them can regenerate on
 * property changes.
 */
using System;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Presenters.ProductView;

namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
    public class StringCellTemplateSelector : ICellTemplateSelector
    {
        private readonly string _stringFormat;

        public bool CanRegenerateOnPropertyChange => true;

        /// <summary>
        /// Lets T be inferred from the lambda, for example Create((int n) =&gt; n + " pcs").
        /// </summary>
        public static StringCellTemplateSelector<T> Create<T>(Func<T, string> toStringFunction)
        {
            return new StringCellTemplateSelector<T>(toStringFunction);
        }

        public StringCellTemplateSelector(string stringFormat)
        {
            _stringFormat = stringFormat;
        }

        public StringCellTemplateSelector()
        {
        }

        public CellModelBase GetCellFor(SpreadSheetRow spreadSheetRow, NotifyObject row, object columnValue)
        {
            // Example: format "{0:N2}" with 3.5 gives "3.50", with a culture-dependent separator;
            // the raw value stays in Value.
            if (_stringFormat != null)
            {
                return new StringCellModel(columnValue)
                {
                    StringValue = string.Format(_stringFormat, columnValue)
                };
            }
            return new StringCellModel(columnValue);
        }
    }

    public class StringCellTemplateSelector<T> : ICellTemplateSelector
    {
        private readonly Func<T, string> _toStringFunction;

        public bool CanRegenerateOnPropertyChange => true;

        public StringCellTemplateSelector(Func<T, string> toStringFunction)
        {
            _toStringFunction = toStringFunction;
        }

        public CellModelBase GetCellFor(SpreadSheetRow spreadSheetRow, NotifyObject row, object columnValue)
        {
            // columnValue must be a T, or null when T allows null; otherwise the cast throws.
            return new StringCellModel(columnValue)
            {
                StringValue = _toStringFunction((T)columnValue)
            };
        }
    }
}
