/*
 * A catalog custom-tool request that also carries a machining feature id and units.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.Interface
{
    public interface IToolAdvisorCustomToolRequest : ICatalogCustomToolRequest
    {
        int FeatureId { get; }
        Units Units { get; }
    }
}
