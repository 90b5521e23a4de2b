namespace MiviNor.DataContractsInterface.MachiningFeature
{
    /// <summary>
    /// This interface provides the functionality of Machining Feature Property Groups - in a tree of machining features, the leaf nodes
    /// are features which contains property groups. A property group can be one of two types:  property group of properties, or property 
    /// group of property groups. The properties or property groups contained within this property group are conditional for algorithms
    /// such as recommendation of a feature. If there are multiple children property groups, and there for instance, is no feature
    /// matching all the children - then the algorithm may choose to relax the requirement of all property groups being met and focus
    /// on whichever combination of the property groups may be matched. For instance in the case of Chamfer we have the following
    /// property groups and properties:
    /// 
    ///     Property Group (Access):
    ///         Property Group (Choice): (with HasChildGroupForChoices set to true)
    ///             Angle
    ///             End Diameter
    ///             Chamfer Size (choice between 2 properties)
    ///                 Chamfer Width
    ///                 Chamfer Depth (call it ChamferDepth1)
    ///             Chamfer Depth (call it ChamferDepth2)
    ///     Property: EngagementType
    ///     Property Group : ChamferProperties (Choice)
    ///         Angle
    ///         EndDiameter
    ///     Property Group : ChamferSizeGroup (Choice)
    ///         Width
    ///         Depth  
    /// </summary>
    public interface IMachiningFeaturePropertyGroup
    {
        /// <summary>
        /// Group name matched against child names to decide IsAnonymous.
        /// </summary>
        string FeaturePropertyGroupName { get; set; }
        int FeaturePropertyGroupId { get; set; }

        /// <summary>
        /// See Chamfer example above - this is true only for the sub-group that is a child to the Choice Property Group (indicated by
        /// HasChildGroupForChoices) under Access property group.
        /// </summary>
        bool HasChildGroupForChoices { get; set; }

        /// <summary>
        /// The Chamfer property groups - ChamferProperties and ChamferSizeGroup are examples of property groups for which this attribute
        /// is set to true.
        /// </summary>
        bool IsAChoice { get; set; }

        /// <summary>
        /// If a property group has a single property or sub group and its name is the same as the name of the child property or group,
        /// then it could be a container that is superfluous and need not be displayed to the user, it can be thrown away.   The data structure
        /// would be simplified by doing so.
        /// </summary>
        bool IsAnonymous { get; set; }
    }
}
