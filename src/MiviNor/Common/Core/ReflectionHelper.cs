/*
 * Extension methods that expose Type properties such as IsClass, BaseType and Assembly as method
 * calls, plus a scan of an assembly for types assignable to a given base type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MiviNor.Common.Core;

namespace MiviNor.Common.Core
{
	public static class ReflectionHelper
	{
		public static bool IsClass(this Type type)
		{
			return type.IsClass;
		}

		public static bool IsAbstract(this Type type)
		{
			return type.IsAbstract;
		}

		public static bool IsInterface(this Type type)
		{
			return type.IsInterface;
		}

		public static bool IsPrimitive(this Type type)
		{
			return type.IsPrimitive;
		}

		public static bool IsValueType(this Type type)
		{
			return type.IsValueType;
		}

		public static bool IsGenericType(this Type type)
		{
			return type.IsGenericType;
		}

		public static bool IsGenericParameter(this Type type)
		{
			return type.IsGenericParameter;
		}

		public static bool IsGenericTypeDefinition(this Type type)
		{
			return type.IsGenericTypeDefinition;
		}

		public static Type BaseType(this Type type)
		{
			return type.BaseType;
		}


		public static Assembly Assembly(this Type type)
		{
			return type.Assembly;
		}

		public static bool IsEnum(this Type type)
		{
			return type.IsEnum;
		}

		public static TypeCode GetTypeCode(this Type type)
		{
			// Enums report the TypeCode of their underlying integer type, and non-primitive
			// classes report Object.
			return Type.GetTypeCode(type);
		}

		public static List<Type> FindDerivedTypes(Assembly assembly, Type baseType)
		{
			// Includes abstract types, interfaces and indirect descendants, and leaves out only
			// baseType itself; for an interface it lists the implementers. GetTypes throws
			// ReflectionTypeLoadException if some types in the assembly cannot be loaded.
			return assembly.GetTypes().Where(t => t != baseType && baseType.IsAssignableFrom(t)).ToList();
		}
	}
}
