// Stands in for RestSharp.Portable's IRestRequest and RestRequest: a resource, a method, and a
// JSON body, a file, form fields or headers to send with it.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace RestSharp.Portable
{
    public interface IRestRequest
    {
        string Resource { get; }

        IRestRequest AddBody(object obj);
        IRestRequest AddObject(object obj);
        IRestRequest AddFile(string name, byte[] bytes, string fileName);
        IRestRequest AddHeader(string name, object value);
    }

    public class RestRequest : IRestRequest
    {
        internal object Body;
        internal string FileParameter;
        internal byte[] FileBytes;
        internal string FileName;
        internal readonly List<KeyValuePair<string, string>> FormFields = new List<KeyValuePair<string, string>>();
        internal readonly List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();

        public RestRequest(string resource, HttpMethod method)
        {
            Resource = resource;
            Method = method;
        }

        public string Resource { get; }

        public HttpMethod Method { get; }

        /// <summary>
        /// Sent as JSON (Json.NET defaults: the property names as declared, enums as numbers).
        /// </summary>
        public IRestRequest AddBody(object obj)
        {
            Body = obj;
            return this;
        }

        /// <summary>
        /// Each public property with a value becomes a form field holding its text.
        /// </summary>
        public IRestRequest AddObject(object obj)
        {
            foreach (var property in obj.GetType().GetProperties())
            {
                var value = property.GetIndexParameters().Length == 0 ? property.GetValue(obj) : null;
                if (value != null)
                {
                    FormFields.Add(new KeyValuePair<string, string>(property.Name, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)));
                }
            }
            return this;
        }

        public IRestRequest AddFile(string name, byte[] bytes, string fileName)
        {
            FileParameter = name;
            FileBytes = bytes;
            FileName = fileName;
            return this;
        }

        public IRestRequest AddHeader(string name, object value)
        {
            Headers.Add(new KeyValuePair<string, string>(name, Convert.ToString(value)));
            return this;
        }
    }
}
