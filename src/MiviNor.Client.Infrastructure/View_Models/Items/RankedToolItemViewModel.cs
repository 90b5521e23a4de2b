/*
 * A result item for one ranked tool, always shown at level 0, that fills gaps in its tool data
 * from a parent item. After the base constructor runs, each property of IRuleEvalutionToolInfo
 * that is null on dataObject, or is an empty string, is copied by name from the parent's matching
 * writable ResultItemViewModel property.
 */
using System;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.Common.Core;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Items
{
    public class RankedToolItemViewModel : ResultItemViewModel
    {
        #region public API

        /// <summary>
        ///     Display level is always 0
        /// </summary>
        public override int Level => 0;

        #endregion public API


        /// <summary>
        /// The base constructor runs first, so any values copied here overwrite what it set for the
        /// same properties.
        /// </summary>
        public RankedToolItemViewModel(ResultItemViewModel parent, IRuleEvalutionToolInfo dataObject,
            MachiningOperationViewModel parentOperation, int? itemIndex, string sourceInfoNodeName)
            : base(parent, dataObject, parentOperation, itemIndex)
        {
            _operationName = sourceInfoNodeName;

            // GetProperties on the interface returns only properties declared on
            // IRuleEvalutionToolInfo itself. props2 also includes public properties that
            // ResultItemViewModel inherits.
            var props = typeof(IRuleEvalutionToolInfo).GetProperties();
            var props2 = typeof(ResultItemViewModel).GetProperties();

            foreach (var propertyInfo in props)
            {
                try
                {
                    // check is value of source is null? if so, copy from parent.
                    var isNull = false;

                    var dataSourceValue = propertyInfo.GetValue(dataObject, null);
                    if (dataSourceValue != null)
                    {
                        // A string holding "" counts as missing, but a non-string property holding
                        // a default such as 0 does not.
                        if (propertyInfo.PropertyType == typeof(string) &&
                            dataSourceValue.ToString().IsNullOrEmpty())
                        {
                            isNull = true;
                        }
                    }
                    else
                    {
                        isNull = true;
                    }

                    if (isNull)
                    {
                        // Matching is by name only. If ResultItemViewModel has no property with
                        // that name, or the property has no setter, the gap stays unfilled.
                        var propd = Array.Find(props2, x => x.Name == propertyInfo.Name);

                        if (propd != null && propd.CanWrite)
                        {
                            propd.SetValue(this, propd.GetValue(parent, null), null);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one property, such as reading from a null parent, is recorded,
                    // and the loop continues with the next property.
                    ExceptionsCollector.Add(ex);
                }
            }
        }

    }
}
