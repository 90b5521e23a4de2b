// Stand-in for Telerik UI for WPF (Telerik.Windows.Data): filter descriptors and their collection, with the members MiviNor's
// views use.
using System.Collections.ObjectModel;
using System.Linq.Expressions;

namespace Telerik.Windows.Data
{
    public interface IFilterDescriptor
    {
        /// <summary>The predicate, over the item the expression stands for.</summary>
        Expression CreateFilterExpression(Expression instance);
    }

    public class FilterDescriptorCollection : ObservableCollection<IFilterDescriptor>
    {
    }

    /// <summary>Passes the items whose member equals Value; a null Value passes all.</summary>
    public class FilterDescriptor : IFilterDescriptor
    {
        public string Member { get; set; }

        public object Value { get; set; }

        public Expression CreateFilterExpression(Expression instance)
        {
            if (Value == null || string.IsNullOrEmpty(Member))
            {
                return Expression.Constant(true);
            }
            var member = Expression.Convert(Expression.PropertyOrField(instance, Member), typeof(object));
            return Expression.Call(typeof(object), nameof(object.Equals), null, member, Expression.Constant(Value, typeof(object)));
        }
    }

    public class CollectionFilterDescriptor : FilterDescriptor
    {
    }

    public interface IDataFieldDescriptor
    {
        string UniqueName { get; }
    }
}
