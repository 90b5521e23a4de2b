/*
 * Holds the IsValid property name, taken from a lambda expression rather than typed as text, for
 * matching change notifications.
 */
using System;
using System.Linq.Expressions;
using MiviNor.Client.Infrastructure.ViewModels.Machining;
using MiviNor.Common.Core.Helpers;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.Common.Helpers;

namespace MiviNor.CommonMobile.Presenters.ToolAdvisor
{
    internal class FeaturePagePropertyHelper
    {
        /// <summary>
        /// Compared in FeaturePagePropertyBase against PropertyChanged names.
        /// </summary>
        public static string IsValidPropertyName = PropertyHelper.ExtractPropertyName((Expression<Func<IMachiningFeaturePropertyViewModel<IMachiningFeatureProperty>, bool>>)(x => x.IsValid));
    }
}
