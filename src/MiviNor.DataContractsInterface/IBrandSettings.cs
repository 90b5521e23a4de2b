/*
 * Per-brand settings: one brand and its string values keyed by setting type.
 */
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.Enum;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    public interface IBrandSettings
    {
        /// <summary>
        /// The brand.
        /// </summary>
        Brand Brand { get; }

        /// <summary>
        /// At most one string per BrandSettingType, since Dictionary keys are unique.
        /// </summary>
        Dictionary<BrandSettingType, string> SingleStringSettings { get; }
    }
}
