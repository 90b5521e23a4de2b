namespace MiviNor.Interface.Provider
{
	using System.Collections.Generic;
	using DataContractsInterface;
	using DataContractsInterface.FeedAndSpeed;
	using Enumerations.Constants;
	using Enumerations.Enum;

	/// <summary>
	/// Provides material and feed and speed data.
	/// </summary>
	public interface IMaterialProvider : IDataServiceProvider
	{
		/// <summary>
		/// Gets the material groups.
		/// </summary>
		/// <param name="brand">The brand.</param>
		/// <returns>The material groups.</returns>
		IList<IMaterialDescription> GetMaterialGroups(Brand? brand);

		/// <summary>
		/// Gets the material standards.
		/// </summary>
		/// <param name="brand">The brand.</param>
		/// <returns>The material standards.</returns>
		IList<string> GetMaterialStandards(Brand brand);

		/// <summary>
		/// Gets the materials of a standard.
		/// </summary>
		/// <param name="standard">The standard.</param>
		/// <param name="brand">The brand.</param>
		/// <returns>The materials.</returns>
		IList<string> GetMaterialsByStandard(string standard, Brand brand);

		/// <summary>
		/// Gets the material specification.
		/// </summary>
		/// <param name="materialStandard">The material standard.</param>
		/// <param name="materialName">The material name.</param>
		/// <param name="hardnessLowLimit">The hardness low limit.</param>
		/// <param name="hardnessHighLimit">The hardness high limit.</param>
		/// <param name="hardnessScale">The hardness scale.</param>
		/// <returns>The material specification.</returns>
		IList<int> GetMaterialSpecification(string materialStandard, string materialName, decimal hardnessLowLimit, decimal hardnessHighLimit, HardnessScale hardnessScale);

		/// <summary>
		/// Gets the material description.
		/// </summary>
		/// <param name="materialStandard">The material standard.</param>
		/// <param name="materialName">The material name.</param>
		/// <param name="brand">The brand.</param>
		/// <param name="hardnessLowLimit">The hardness low limit.</param>
		/// <param name="hardnessHighLimit">The hardness high limit.</param>
		/// <param name="hardnessScale">The hardness scale.</param>
		/// <returns>The material descriptions.</returns>
		IList<IMaterialDescription> GetMaterialDescription(string materialStandard, string materialName, Brand brand, decimal hardnessLowLimit, decimal hardnessHighLimit, HardnessScale hardnessScale);

		/// <summary>
		/// Gets the material group information of a grade.
		/// </summary>
		/// <param name="grade">The grade.</param>
		/// <param name="objectIds">The object ids.</param>
		/// <returns>The material group information.</returns>
		IList<IGradeMaterialGroupInfo> GetMaterialGroupInformation(string grade, IList<long> objectIds);

		/// <summary>
		/// Gets the materials for an assembly.
		/// </summary>
		/// <param name="assembly">The assembly.</param>
		/// <param name="brand">The brand.</param>
		/// <returns>The materials.</returns>
		IList<IMaterialDescription> GetMaterialsForAssembly(IToolAssembly assembly, Brand brand);

		/// <summary>
		/// Gets the feed and speed materials for an assembly.
		/// </summary>
		/// <param name="assembly">The assembly.</param>
		/// <returns>The materials.</returns>
		IList<IMaterialDescription> GetFeedAndSpeedMaterialsForAssembly(IToolAssembly assembly);

		/// <summary>
		/// Gets the feeds and speeds for an assembly.
		/// </summary>
		/// <param name="assembly">The assembly.</param>
		/// <param name="machineParameters">The machine parameters.</param>
		/// <returns>The feeds and speeds.</returns>
		IList<IFeedAndSpeedInfo> GetFeedsAndSpeedsForAssembly(IToolAssembly assembly, Dictionary<string, string> machineParameters = null);

		/// <summary>
		/// Gets the feeds and speeds calculation information.
		/// </summary>
		/// <param name="unit">The units.</param>
		/// <param name="assembly">The assembly.</param>
		/// <returns>The calculation information.</returns>
		IFeedAndSpeedCalculationInfo GetFeedsAndSpeedsCalculationInformation(Units unit, IToolAssembly assembly);

		/// <summary>
		/// Recomputes the feeds and speeds related info.
		/// </summary>
		/// <param name="assembly">The assembly.</param>
		/// <returns>The feed and speed info.</returns>
		IFeedAndSpeedInfo RecomputeFeedsAndSpeedsRelatedInfo(IToolAssembly assembly);

		/// <summary>
		/// Recomputes and saves the feeds and speeds related info.
		/// </summary>
		/// <param name="assembly">The assembly.</param>
		/// <returns>The feed and speed info.</returns>
		IFeedAndSpeedInfo RecomputeAndSaveFeedsAndSpeedsRelatedInfo(IToolAssembly assembly);

		/// <summary>
		/// Gets the defaults for feed and speed.
		/// </summary>
		/// <param name="assembly">The assembly.</param>
		/// <returns>The feed and speed defaults.</returns>
		IFeedAndSpeedDefaults GetDefaultsForFeedAndSpeed(IToolAssembly assembly);
	}
}
