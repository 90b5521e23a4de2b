/*
 * Returns the implementer's XML form as an XElement.
 */
using System.Xml.Linq;

namespace MiviNor.Client.Infrastructure.Data
{
    public interface IUISerializer
    {
        XElement GetXml();
    }
}
