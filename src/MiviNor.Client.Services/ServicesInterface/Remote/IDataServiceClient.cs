/*
 * Declares property and object-value queries. GetAllProperties is the one conditional fetch: it
 * pairs an ifModifiedSinceUtc input with an out lastModifiedUtc and takes an OnCachableResult
 * callback instead of OnResult. The free-form calls select objects through a whereClause string.
 * The remaining calls take explicit object ids.
 */
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface.ProductTree;
using System;
using System.Collections.Generic;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IDataServiceClient : IServiceClient
    {
        /// <summary>
        /// brand defaults to the Brand enum's zero value. ifModifiedSinceUtc defaults to null, and
        /// the out parameter must be received even when the callback is used.
        /// </summary>
        IList<ITypedProperty> GetAllProperties(IApplicationSettings applicationSettings, out DateTime? lastModifiedUtc, Brand brand = 0, DateTime? ifModifiedSinceUtc = null, OnCachableResult<IList<ITypedProperty>> onResult = null);
        IList<IObjectPropertyValue> GetAllValuesForObjs(IApplicationSettings applicationSettings, IList<long> objectIds, OnResult<IList<IObjectPropertyValue>> cb = null);
        /// <summary>
        /// With the defaults, justFirst is false, maxObjects is 0 and the mode is
        /// FreeFormConfigMode.DefaultViewsOnly.
        /// </summary>
        IList<long> GetObjIdsFreeForm(IApplicationSettings applicationSettings, string whereClause, bool justFirst = false, long maxObjects = 0, FreeFormConfigMode freeFormModeOpt = FreeFormConfigMode.DefaultViewsOnly, OnResult<IList<long>> cb = null);
        IList<ITypedProperty> GetUniqPropsForObjsFreeForm(IApplicationSettings applicationSettings, string whereClause, OnResult<IList<ITypedProperty>> cb = null);
        /// <summary>
        /// Two GetValuesFreeForm overloads exist. This one takes an IPropertySpecList plus a search
        /// basis and a brand; the next takes a plain IList of PropId and no basis or brand.
        /// </summary>
        IList<IObjectPropertyValue> GetValuesFreeForm(IApplicationSettings applicationSettings, IPropertySpecList properties, string whereClause, SearchBasis searchBasis = SearchBasis.Unspecified, Brand brand = 0, OnResult<IList<IObjectPropertyValue>> cb = null);
        IList<IObjectPropertyValue> GetValuesFreeForm(IApplicationSettings applicationSettings, IList<PropId> properties, string whereClause, OnResult<IList<IObjectPropertyValue>> cb = null);
        /// <summary>
        /// Objects are addressed by IBrandedNodeId here, which carries a brand with each id,
        /// whereas GetAllValuesForObjs takes bare long ids.
        /// </summary>
        IList<IObjectPropertyValue> ListValuesForObjects(IApplicationSettings applicationSettings, IEnumerable<IBrandedNodeId> objectIds, IEnumerable<PropId> propertyIds, OnResult<IList<IObjectPropertyValue>> cb = null);
    }
}
