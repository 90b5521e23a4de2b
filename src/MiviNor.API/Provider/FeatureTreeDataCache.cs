/*
 * Holds the data a feature tree is built from: a root source-info object, maps from feature id to
 * an image id and to a feature source-info, and a list of precondition rules.
 */
using System;
using System.Collections.Generic;
using MiviNor.Data;
using MiviNor.Data.DataHistory;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;

namespace MiviNor.API.Provider
{
	internal class FeatureTreeDataCache
	{
		#region Properties
		public IFeatureItemsRootNodeSourceInfo RootSourceInfo { get; set; }
		public Dictionary<long, Int32> FeatureIdToImageIdMap { get; set; }
		public Dictionary<long, IFeatureSourceInfo> FeatureIdToFeatureSourceInfoMap { get; set; }
		public IList<IToolSelectorRule> PreconditionRules { get; set; }
		#endregion

		#region Constructors
		/// <summary>
		/// The root object is created and each collection starts empty here, so a new cache can be
		/// filled without null checks first.
		/// </summary>
		public FeatureTreeDataCache()
		{
			RootSourceInfo = new FeatureItemsRootNodeSourceInfo();

			FeatureIdToImageIdMap = new Dictionary<long, Int32>();
			FeatureIdToFeatureSourceInfoMap = new Dictionary<long, IFeatureSourceInfo>();
			PreconditionRules = new List<IToolSelectorRule>();
		}
		#endregion
	}
}
