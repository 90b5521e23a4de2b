/*
 * Streams machiningFeature elements out of an XmlReader and, for each, streams its parameter
 * elements, wrapping them in MachiningFeatureNode and MachiningFeatureParamNode. Both enumerators
 * step forward until they sit on an element with the wanted name, then let XNode.ReadFrom consume
 * that whole element. Feature attributes are read on demand, with empty or fallback values when
 * missing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace MiviNor.Client.Infrastructure.Services.Xml
{
	/// <summary>
	///     MachiningFeature
	/// </summary>
	public class MachiningFeatureNode : IEnumerable<MachiningFeatureParamNode>
	{
		/// <summary>
		///     MachiningFeature
		/// </summary>
		/// <param name="node"></param>
		public MachiningFeatureNode(XElement node)
		{
			_node = node;
		}

		/// <summary>
		/// Each enumeration opens a fresh reader over the stored element, so a feature's parameters
		/// can be walked more than once; the first Read lands on the feature element itself.
		/// </summary>
		public IEnumerator<MachiningFeatureParamNode> GetEnumerator()
		{
			XmlReader reader = _node.CreateReader();
			reader.Read();
			while (!reader.EOF)
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if (reader.Name == ParameterAttribute)
					{
						// ReadFrom consumes the element and leaves the reader on the node after
						// it, so continue skips the extra Read, which would otherwise step past a
						// following sibling parameter.
						yield return new MachiningFeatureParamNode(XNode.ReadFrom(reader) as XElement);
						continue;
					}
				}
				reader.Read();
			}
		}

		private string GetAttribute(string name)
		{
			XAttribute attribute = _node.Attribute(name);
			return attribute == null ? string.Empty : attribute.Value;
		}

		public string Name 
		{
			get { return GetAttribute(NameAttribute); }
		}

		public string Type
		{
			get { return GetAttribute(FeatureTypeAttribute); }
		}

		public Enumerations.Constants.Units Units
		{
			get
			{
				Enumerations.Constants.Units units;
				var result = Enumerations.Constants.Units.TryParse((GetAttribute(UnitsTypeAttribute)), out units);
				// A missing attribute yields an empty string, which fails the parse, so absent or
				// unrecognised units count as Metric.
				return !result ? Enumerations.Constants.Units.Metric : units;
			}
		}

		public long TypeId
		{
			get
			{
				long id;
				var result = long.TryParse((GetAttribute(TypeIdAttribute)), out id);
				// -1 stands for an absent or non-numeric featureId.
				return !result ? -1 : id;
			}
		}

		public string ExternalFeatureId
		{
			get { return GetAttribute(ExternalFeatureIdAttribute); }
		}

		private const string ParameterAttribute = "parameter";
		private const string NameAttribute = "name";
		private const string FeatureTypeAttribute = "featureType";
		private const string UnitsTypeAttribute = "unit";
		private const string TypeIdAttribute = "featureId";
		private const string ExternalFeatureIdAttribute = "externalId";
		private readonly XElement _node;

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}

	public class MachiningFeatureXmlReader : IEnumerable<MachiningFeatureNode>
	{
		public MachiningFeatureXmlReader(XmlReader reader)
		{
			_reader = reader;
		}

		/// <summary>
		/// Enumerates the shared reader, so it is single pass: a second enumeration resumes
		/// wherever the reader stopped.
		/// </summary>
		public IEnumerator<MachiningFeatureNode> GetEnumerator()
		{
			_reader.Read();
			while (!_reader.EOF)
			{
				if (_reader.NodeType == XmlNodeType.Element)
				{
					if (_reader.Name == MachiningFeature)
					{
						yield return new MachiningFeatureNode(XNode.ReadFrom(_reader) as XElement);
						continue;
					}
				}
				_reader.Read();
			}
		}

		private readonly XmlReader _reader;
		private const string MachiningFeature = "machiningFeature";

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}
}
