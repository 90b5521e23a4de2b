/*
 * Wraps one XML element that holds a machining feature parameter. It exposes the element's name
 * and description attributes and its text as read-only strings, read again from the element on
 * every access.
 */
using System;
using System.Xml.Linq;

namespace MiviNor.Client.Infrastructure.Services.Xml
{
    public class MachiningFeatureParamNode
    {
        private readonly XElement _node;

        public MachiningFeatureParamNode(XElement node)
        {
            _node = node;
        }

        private string GetAttribute(string name)
        {
            var attr = _node.Attribute(name);
            // A missing attribute gives an empty string rather than null, so Name and Description
            // never return null.
            return attr == null ? String.Empty : attr.Value;
        }

        private const string NameAttribute = "name";
        private const string DescriptionAttribute = "description";

        public string Name
        {
            get
            {
                return GetAttribute(NameAttribute);
            }
        }

        public string Description
        {
            get
            {
                return GetAttribute(DescriptionAttribute);
            }
        }

        public string Value
        {
            // XElement.Value joins the text of all descendants, so child elements' text is
            // included too.
            get { return _node.Value; }
        }
    }
}
