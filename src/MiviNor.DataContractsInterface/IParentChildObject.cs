/*
 * Database object with a non-nullable parent object id.
 */
namespace MiviNor.DataContractsInterface
{
    public interface IParentChildObject : IDatabaseObject
    {
        long ParentObjId { get; set; }
    }
}
