/*
 * Base class for objects that announce property changes. Change events normally go through a
 * dispatcher shared by all instances. When an instance sets SuppressPropertyChangedInvoke, or no
 * dispatcher is available, handlers run on the calling thread instead. The SetProperty helpers
 * compare with Equals, assign only on a change, and then raise the event for the named property.
 */
using System;
using MiviNor.Common.Helpers;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;


namespace MiviNor.Client.Infrastructure.Managers
{
    public abstract class NotifyObject : INotifyPropertyChanged
    {
        private static IDispatcherContext _dispatcher;
        protected static IDispatcherContext Dispatcher
        {
            // Cached in a static field on the first non-null lookup, so every derived instance
            // shares one dispatcher; a null result is looked up again on the next access.
            get { return _dispatcher ?? (_dispatcher = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>()); }
        }

        protected internal bool SuppressPropertyChangedInvoke;

        public Task NonUiLoadingTask { get; set; }

        public void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied first, so a subscriber detaching between the check and the
            // call cannot leave it null.
            var handler = PropertyChanged;
            if (handler != null)
            {
                if (Dispatcher != null && !SuppressPropertyChangedInvoke)
                {
                    _dispatcher.Invoke(() => handler(this, new PropertyChangedEventArgs(propertyName)));
                }
                else
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        public void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpresssion)
        {
            // Skipped when nobody listens, which also avoids extracting the name from the
            // expression.
            if (PropertyChanged == null) return;

            RaisePropertyChanged_(propertyExpresssion);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Uses Non Dispatch to the UI to Raise the PropertyChanged event.
        /// </summary>
        /// <param Name="propertyName"></param>
        public void RaisePropertyChanged_(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public void RaisePropertyChanged_<T>(Expression<Func<T>> propertyExpresssion)
        {
            // Despite the underscore, this goes through the dispatching RaisePropertyChanged; only
            // the string overload raises directly.
            var propName = PropertyHelper.ExtractPropertyName(propertyExpresssion);
            RaisePropertyChanged(propName);
        }

        protected virtual bool SetProperty<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string propName = null)
        {
            // Equals handles nulls and value types, so setting null over null, or the same value
            // again, returns false without raising.
            if (!Equals(field, value))
            {
                field = value;
                RaisePropertyChanged(propName);
                return true;
            }
            return false;
        }

        protected virtual bool SetProperty<T>(ref T field, T value, Expression<Func<T>> expr)
        {
            if (!Equals(field, value))
            {
                field = value;

                LambdaExpression lambda = expr;
                MemberExpression memberExpr;
                // A conversion node around the member, if present, is unwrapped to reach the
                // member whose name is raised.
                var unaryExpr = lambda.Body as UnaryExpression;
                if (unaryExpr != null)
                {
                    memberExpr = (MemberExpression)unaryExpr.Operand;
                }
                else
                    memberExpr = (MemberExpression)lambda.Body;

                RaisePropertyChanged(memberExpr.Member.Name);
                return true;
            }

            return false;
        }

 
        protected virtual bool SetProperty<T, T1>(T value, T1 inputObj, Expression<Func<T1, T>> inputPropToChange, Expression<Func<T>> expr)
        {
            // Returns false without changing anything when the target object or either expression
            // is null.
            if (inputObj == null || inputPropToChange == null || expr == null)
            {
                return false;
            }

            // inputPropToChange must be a plain property access such as x => x.Name; other shapes
            // fail these casts.
            var memberExpressionInput = (MemberExpression)inputPropToChange.Body;

            PropertyInfo propertyInput = (PropertyInfo)memberExpressionInput.Member;

            T currentValue = (T)propertyInput.GetValue(inputObj,null);

            if (!Equals(currentValue, value))
            {
                // The new value is written to inputObj by reflection, but the event is raised for
                // the property named by expr on this object.
                propertyInput.SetValue(inputObj, value, null);

                LambdaExpression lambda = expr;
                MemberExpression memberExpr;
                var unaryExpr = lambda.Body as UnaryExpression;
                if (unaryExpr != null)
                {
                    memberExpr = (MemberExpression)unaryExpr.Operand;
                }
                else
                    memberExpr = (MemberExpression)lambda.Body;

                RaisePropertyChanged(memberExpr.Member.Name);
                return true;
            }

            return false;
        }
    }
}
