using System;
using System.Linq.Expressions;
using System.Reflection;

namespace MiviNor.Common.Helpers {
	public static class PropertyHelper {
		/// <summary>
		/// Gets the name of a property indicated by a lambda expression.
		/// </summary>
		/// <param name="propertyExpression">The expression identifying the property.</param>
		/// <exception cref="ArgumentNullException"><paramref name="propertyExpression" /> is a null reference (Nothing in Visual Basic).</exception>
		/// <exception cref="ArgumentException">
		/// The expression is not a member access expression.
		/// -or-
		/// The member access expression does not access a property.
		/// -or-
		/// The referenced property is a static property.
		/// </exception>
		/// <returns>The name of the property.</returns>
		public static string ExtractPropertyName(LambdaExpression propertyExpression) {
			if(propertyExpression == null) {
				throw new ArgumentNullException("propertyExpression");
			}

			// The body must itself be a member access. A value-type property in a lambda returning
			// object has its body wrapped in a Convert node, so it is rejected here.
			MemberExpression memberExpression = propertyExpression.Body as MemberExpression;
			if(memberExpression == null) {
				throw new ArgumentException("The expression is not a member access expression.", "propertyExpression");
			}

			PropertyInfo property = memberExpression.Member as PropertyInfo;
			if(property == null) {
				throw new ArgumentException("The member access expression does not access a property.", "propertyExpression");
			}

			// Passing true makes non-public getters count too.
			MethodInfo getMethod = property.GetGetMethod(true);
			if(getMethod.IsStatic) {
				throw new ArgumentException("The referenced property is a static property.", "propertyExpression");
			}

			// For x => x.Name this returns "Name".
			return memberExpression.Member.Name;
		}

	}
}
