using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace MiviNor.MobilePresenters.Helpers
{
    /// <summary>
    /// A value read from a source object, and the property names whose change means it must be
    /// read again (e.g. a column header text bound to a view model property).
    /// </summary>
    public class PropertyChangedDefinition
    {
        public PropertyChangedDefinition(INotifyPropertyChanged source, Expression<Func<object>> property)
        {
            Source = source;
            Getter = property.Compile();
            Expression body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            PropertyNames = new[] { ((MemberExpression)body).Member.Name };
        }

        public INotifyPropertyChanged Source { get; }

        public Func<object> Getter { get; }

        public string[] PropertyNames { get; }
    }
}
