/*
 * Column filter descriptor for a Telerik grid whose rows are ResultItemViewModel subtypes. Rather
 * than producing a member comparison, CreateFilterExpression returns an expression that calls this
 * descriptor's PassesFilter method for each row, so filtering is decided in code at evaluation
 * time. CanPassCheck combines the column's field filter and distinct filter by compiling each
 * one's expression and ANDing the results. Refresh compiles a getter for the property named by
 * Member and keeps it for reading the column value from an item.
 */
using MiviNor.Client.Infrastructure.View_Models.Machining;
using System;
using System.Linq.Expressions;
using System.Reflection;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace MiviNor.Client.UI.Helpers {
    public class HierachyColumnFilterDescriptor<T> : MemberColumnFilterDescriptor
        where T : ResultItemViewModel {
        /// <summary>
        /// Looked up by name once per closed generic type; GetMethod with only a name finds public
        /// methods, so PassesFilter must stay public under that exact name or this field is null.
        /// </summary>
        private static readonly MethodInfo PassesFilterMethodInfo =
            typeof (HierachyColumnFilterDescriptor<T>).GetMethod ("PassesFilter");

        private Delegate _getPropertyValueDelegate;
        private readonly GridViewColumn _column;
        private Type _dataType;

        public HierachyColumnFilterDescriptor (GridViewColumn column) : base (column) {
            _column = column;
            _dataType = typeof (T);
        }

        public override Expression CreateFilterExpression (Expression instance) {
            // The cast assumes the grid passes the row parameter itself; any other expression kind
            // throws InvalidCastException here.
            ParameterExpression parameterExpression = (ParameterExpression) instance;
            // The descriptor is embedded as a constant, so the filter delegate reads this
            // instance's current filter state each time it runs.
            return Expression.Call (Expression.Constant (this, typeof (HierachyColumnFilterDescriptor<T>)), PassesFilterMethodInfo, parameterExpression);
        }

        /// <summary>
        /// When both filters are active, the item must pass both the field filter and the
        /// distinct filter.
        /// </summary>
        private bool CanPassCheck (T item) {
            // Starts true so an item passes when neither filter is active.
            bool flag = true;
            var fieldFilter = (this as IColumnFilterDescriptor).FieldFilter;
            var distinctFilter = (this as IColumnFilterDescriptor).DistinctFilter;
            if (fieldFilter != null && fieldFilter.IsActive) {
                ParameterExpression parameter = Expression.Parameter (_dataType, "item");
                // A new delegate is compiled on every call, so this cost is paid once per item
                // checked.
                flag = Expression.Lambda<Func<ResultItemViewModel, bool>> (((IFilterDescriptor) (this as IColumnFilterDescriptor).FieldFilter).CreateFilterExpression (parameter), false, parameter).Compile () (item);
            }

            if (distinctFilter != null && distinctFilter.IsActive) {
                ParameterExpression parameter2 = Expression.Parameter (_dataType, "item");
                // The && short-circuits, so when the field filter already rejected the item the
                // distinct filter expression is neither built nor compiled.
                flag = flag && Expression.Lambda<Func<ResultItemViewModel, bool>> (((IFilterDescriptor) distinctFilter).CreateFilterExpression (parameter2), false, parameter2).Compile () (item);
            }

            return flag;
        }

        public override void Refresh () {
            base.Refresh ();
            // Without a data type or member name there is nothing to read, and the previously
            // compiled delegate is kept.
            if (_dataType == null || string.IsNullOrEmpty (Member)) {
                return;
            }

            // GetProperty matches a single public property by exact name, so a dotted path such as
            // "A.B" finds nothing and Refresh exits here.
            PropertyInfo property = _dataType.GetProperty (this.Member);
            if (property == null) {
                return;
            }

            ParameterExpression parameterExpression = Expression.Parameter (_dataType, "item");
            LambdaExpression lambdaExpression = Expression.Lambda (Expression.MakeMemberAccess (parameterExpression, property), new ParameterExpression[]
            {
                parameterExpression
            });

            // Stored untyped; for Member "Name" it is equivalent to item => item.Name with T as
            // the parameter type.
            _getPropertyValueDelegate = lambdaExpression.Compile ();
        }
    }
}
