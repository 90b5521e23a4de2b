using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Xml;
using MiviNor.Common.Core.Serialization;

namespace MiviNor.Client.Services.Remote
{
    /// <summary>
    /// Turns a web service reply into the type the caller asked for: raw streams, bytes and files
    /// are passed through, everything else is read as a data contract XML document. An interface
    /// (or a list of one) is read as the [DataContract] class implementing it.
    /// </summary>
    public class ResponseConverter
    {
        private static readonly DataContractsInformation __dataContracts = new DataContractsInformation();

        public T Read<T>(IWebResponse response, string xmlMethodElementOpt = null, FileInfo localFilePathOpt = null)
        {
            // A null response, such as a handled 304, gives the default value.
            if (response == null)
            {
                return default(T);
            }

            Stream stream = CompressionHelper.DecompressResponseStreamIfNeeded(response);

            if (typeof(T) == typeof(FileInfo))
            {
                FileUtil.WriteStreamToFile(stream, localFilePathOpt.FullName);
                localFilePathOpt.Refresh();
                return (T)(object)localFilePathOpt;
            }
            if (typeof(T) == typeof(Stream) || typeof(T) == typeof(MemoryStream))
            {
                return (T)(object)DeserializeUtil.ConvertToMemoryStreamIfNeededAndRewind(stream);
            }
            if (typeof(T) == typeof(byte[]))
            {
                return (T)(object)DeserializeUtil.StreamToByteArray(stream);
            }

            return Read<T>(DeserializeUtil.StreamToString(stream), xmlMethodElementOpt);
        }

        /// <summary>
        /// Reads the XML text as T. When the reply is wrapped in the web method's
        /// &lt;{method}Response&gt;&lt;{method}Result&gt; elements, the result element is read.
        /// </summary>
        public T Read<T>(string xmlResponse, string methodElementOpt = null)
        {
            if (string.IsNullOrEmpty(xmlResponse))
            {
                return default(T);
            }

            // A plain-text reply (not XML) is returned as is when a string is wanted.
            if (typeof(T) == typeof(string) && !xmlResponse.TrimStart().StartsWith("<"))
            {
                return (T)(object)xmlResponse;
            }

            Type itemType = ListItemType(typeof(T));
            Type contractType = itemType != null
                ? typeof(List<>).MakeGenericType(ContractTypeOf(itemType))
                : ContractTypeOf(typeof(T));

            var serializer = new DataContractSerializer(contractType);
            using (var reader = XmlReader.Create(new StringReader(xmlResponse)))
            {
                reader.MoveToContent();
                // A contract whose own name is "{method}Response" (e.g. BeginWebSessionResponse) is not a wrapper.
                if (methodElementOpt != null && reader.LocalName == methodElementOpt + "Response" && !serializer.IsStartObject(reader))
                {
                    reader.ReadStartElement();
                    reader.MoveToContent();
                }

                object result = serializer.ReadObject(reader, verifyObjectName: false);

                if (itemType != null && !(result is T))
                {
                    // e.g. List<ToolItemInfo> read for IList<IToolItemInfo>
                    var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
                    foreach (object item in (IEnumerable)result)
                    {
                        list.Add(item);
                    }
                    result = list;
                }
                return (T)result;
            }
        }

        private static Type ContractTypeOf(Type type)
        {
            return type.IsInterface ? __dataContracts.DataContractTypeOf(type) : type;
        }

        /// <summary>The item type when T is a list (IList, List, IEnumerable), read as a List of it; else null.</summary>
        private static Type ListItemType(Type type)
        {
            if (!type.IsGenericType)
            {
                return null;
            }
            Type definition = type.GetGenericTypeDefinition();
            Type item = type.GetGenericArguments()[0];
            bool isList = definition == typeof(IList<>) || definition == typeof(List<>) || definition == typeof(IEnumerable<>)
                          || definition == typeof(ICollection<>) || definition == typeof(IReadOnlyList<>);
            return isList ? item : null;
        }
    }
}
