/*
 * Milling input: edge count, cutting, maximum and working diameters, and axial and radial depths
 * of cut. It also carries edge geometry such as angle, corner radius, insert shape and tilt, a
 * ball-nose flag and the mill operation type.
 */
using MiviNor.Enumerations.Constants;
using System;

namespace MiviNor.DataContractsInterface.FeedAndSpeed
{
    public interface IFeedAndSpeedCalculationInputForMilling : IFeedAndSpeedCalculationInput
    {
        Int16 NumberOfCuttingEdges { get; set; }
        Decimal CuttingDiameter { get; set; }
        Decimal? MaxCuttingDiameter { get; set; }
        Decimal WorkingDiameter { get; set; }
        Decimal AxialDepthOfCut { get; set; }
        Decimal RadialDepthOfCut { get; set;  }
        Decimal PowerKc { get; set;  }
        Decimal StartRadialCutDepth { get; set; }
        /// <summary>
        /// Each flag belongs with the axial or radial depth of cut above, so a depth must always be
        /// read together with its flag.
        /// </summary>
        Boolean AxialCutDepthIsPercent { get; set;  }
        Boolean RadialCutDepthIsPercent { get; set;  }
        Decimal CuttingEdgeAngle { get; set;  }
        Decimal? CornerRadius { get; set; }
        string InsertShape { get; set;  }
        Decimal? TiltAngle { get; set;  }
        Boolean IsBallNoseType { get; set;  }
        MillOperationType OperationType { get; set;  }
    }
}
