/*
 * Resolves a class or interface to the concrete [DataContract] type that stands for it, and caches
 * one result per requested type. DataContractTypeOf checks the cache. On a miss it builds a
 * DataContractInformation, whose constructor does the resolution once. A type that carries the
 * attribute resolves to itself, while an interface is matched against types in a fixed list of
 * assemblies. Both paths require the attribute namespace to equal the type's namespace, ignoring
 * case, and otherwise throw ClientException.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.DataContracts;
using MiviNor.DataContracts.ExportJob;
using MiviNor.DataContractsInterface;

namespace MiviNor.Client.Services.Remote
{
	public class DataContractsInformation
	{
		/// <summary>
		/// These are the only assemblies searched for interface implementations; if both types live
		/// in one assembly, the Distinct in the search keeps it from being scanned twice.
		/// </summary>
		private readonly List<Assembly> _dataContractAssemblies = new List<Assembly>
		{
			ReflectionHelper.Assembly(typeof(VersionInformation)),
			ReflectionHelper.Assembly(typeof(ExceptionInformation))
		};

		/// <summary>
		/// A type whose resolution threw is never stored, so the next call for it resolves again
		/// and throws again.
		/// </summary>
		private readonly ConcurrentDictionary<Type, DataContractInformation> _informationByType = new ConcurrentDictionary<Type, DataContractInformation>();

		/// <summary>
		///  Given the name of any data contract class or interface, return the MiviNor data contract that matches the full type name.
		/// </summary>
		/// <param name="classOrInterfaceType"></param>
		public Type DataContractTypeOf(Type classOrInterfaceType)
		{
			DataContractInformation information;

			// On a miss the entry is fully built before it is stored; a type that has no
			// [DataContract] attribute and is not an interface yields null.
			if (!_informationByType.TryGetValue(classOrInterfaceType, out information))
			{
				_informationByType[classOrInterfaceType] = information = new DataContractInformation(classOrInterfaceType, _dataContractAssemblies);
			}

			return information.DataContractType;
		}
	}

	/// <summary>
	/// DataContractType stays null when the requested type has no [DataContract] attribute and is
	/// not an interface, since neither branch of the constructor assigns it then.
	/// </summary>
	public class DataContractInformation
	{
		public Type RequestedType;
		public Type DataContractType;

		public DataContractInformation(Type requestedType, List<Assembly> assembliesToSearch)
		{
			RequestedType = requestedType;

			DataContractAttribute attribute;

			if (TryGetDataContractAttribute(requestedType, out attribute))
			{
				// The comparison ignores case, so an attribute namespace differing only in letter
				// case still passes.
				if (!attribute.Namespace.Equals(requestedType.Namespace, StringComparison.OrdinalIgnoreCase))
				{
					throw new ClientException(String.Format("The DataContract namespace '{0}' does not match the [DataContract] attribute namespace '{1}'.", requestedType.Namespace, attribute.Namespace));
				}

				//We preemptively assume that a concrete type has its class defined as a data contract.
				DataContractType = RequestedType;
			}
			else if (ReflectionHelper.IsInterface(requestedType))
			{
				DataContractType = DataContractImplementing(requestedType, assembliesToSearch);

				if (!TryGetDataContractAttribute(DataContractType, out attribute))
				{
					throw new ClientException("Internal Error, method DataContractImplementing() returned type without a [DataContract] attribute.");
				}

				if (!attribute.Namespace.Equals(DataContractType.Namespace, StringComparison.OrdinalIgnoreCase))
				{
					throw new ClientException(String.Format("The DataContract namespace '{0}' does not match the [DataContract] attribute namespace '{1}'.", DataContractType.Namespace, attribute.Namespace));
				}
			}
		}

		private static bool TryGetDataContractAttribute(Type type, out DataContractAttribute dataContractAttribute)
		{
			// Inherit is false, so an attribute on a base class is not seen; the type itself must
			// declare it.
			dataContractAttribute = type.GetCustomAttributes(typeof(DataContractAttribute), false).OfType<DataContractAttribute>().SingleOrDefault();
			return dataContractAttribute != null;
		}

		private static bool HasDataContractAttribute(Type type)
		{
			DataContractAttribute attribute;
			return TryGetDataContractAttribute(type, out attribute);
		}

		private static Type DataContractImplementing(Type subType, List<Assembly> assembliesToSearch)
		{
			// Collects each type that is assignable to subType and itself declares [DataContract];
			// this can include subType itself when it carries the attribute.
			var dataContractTypes = assembliesToSearch.Distinct().SelectMany(a => a.GetTypes().Where(t => subType.IsAssignableFrom(t) && HasDataContractAttribute(t))).ToList();

			if (dataContractTypes.Count == 0)
			{
				throw new ClientException(String.Format("The Sub Type '{0}' did resolve to a implementing [DataContract] in the searched assemblies:  {1}", subType.FullName,
											String.Join(", ", assembliesToSearch.Select(a => a.FullName))));
			}

			if (dataContractTypes.Count == 1)
			{
				return dataContractTypes.First();

			}

			if (subType.Name[0] == 'I')	//If the first character is a 'I', then remove it and see if we can find a name match.
			{
				// With several candidates, IFoo picks the one named Foo in any case; if both Foo
				// and foo are candidates, SingleOrDefault throws InvalidOperationException rather
				// than ClientException.
				var matchingName = dataContractTypes.SingleOrDefault(dc => dc.Name.Equals(subType.Name.Substring(1), StringComparison.OrdinalIgnoreCase));

				if (matchingName != null)
				{
					return matchingName;
				}
			}

			throw new ClientException(String.Format("The Sub Type '{0}' resolved to more than one implementing [DataContract] type: {1} and  none of the data contracts matched the requested name without the leading 'I'.",
										subType.FullName, String.Join(", ", dataContractTypes.Select(dc => dc.FullName))));
		}
	}
}
