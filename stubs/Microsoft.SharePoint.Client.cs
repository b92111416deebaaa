// Stand-in for the SharePoint client object model (Microsoft.SharePoint.Client), which no registry
// here serves: only the members that AppShareDownloadListItem calls, written from those calls. It
// does a client's work over HTTP against a stand-in server (any web server that serves a folder,
// e.g. `python3 -m http.server PORT --bind 127.0.0.1 --directory stubs/sharepoint`):
// ExecuteQuery reads the site's description from <site url>/site.json (a server that does not
// answer or a site that is not there throws, as a client does), and every loaded object takes its
// values from it; file bytes are read from <scheme://host><server-relative url>.
//
// Site description (one site.json in each site's folder; the lists' files lie at their
// server-relative URLs, display forms included):
// { "Lists": [ {
//     "Id": "<guid>", "Title": "Documentos", "BaseTemplate": 101, "BaseType": 1,
//     "RootFolder": "/sites/demo/Documentos",
//     "DefaultDisplayFormUrl": "/sites/demo/Documentos/Forms/DispForm.aspx",
//     "ContentTypes": [ { "Id": "0x0101", "DocumentTemplateUrl": "/FormServerTemplates/x.xsn" } ],
//     "Fields": [ { "InternalName": "Title", "Title": "Title", "TypeAsString": "Text", "Hidden": false } ],
//     "Items": [ { "ID": 1, "FileRef": "/sites/demo/Documentos/a.txt", "Title": "A" } ] } ] }
// An item's value takes the type of its field's TypeAsString: User and Lookup
// {"LookupId": 1, "LookupValue": "Ana"} (FieldUserValue, FieldLookupValue), UserMulti and
// LookupMulti arrays of those, URL {"Url": "...", "Description": "..."} (FieldUrlValue),
// MultiChoice ["a", "b"] (string[]), DateTime "2024-05-01T10:00:00Z" (DateTime); any other value,
// a TaxonomyFieldType's {"Label": "..."} included, stays as JSON gives it. A value not given is null.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using System.Xml.Linq;

namespace Microsoft.SharePoint.Client
{
    public enum ClientAuthenticationMode
    {
        Default,
        FormsAuthentication,
        Anonymous
    }

    public class WebRequestExecutor
    {
        public HttpWebRequest WebRequest { get; internal set; }
    }

    public class WebRequestEventArgs : EventArgs
    {
        public WebRequestExecutor WebRequestExecutor { get; internal set; }
    }

    public class ClientContext : IDisposable
    {
        private readonly List<ClientObject> loaded = new List<ClientObject>();
        private readonly List<Action> reads = new List<Action>();

        public ClientContext(string webFullUrl)
        {
            Url = webFullUrl.TrimEnd('/');
            Web = new Web(this);
            Site = new Site(this);
        }

        public string Url { get; }
        public ICredentials Credentials { get; set; }
        /// <summary>
        /// Never read here: every request carries only Credentials, whatever the mode, unlike the
        /// client, where the mode changes how it signs in.
        /// </summary>
        public ClientAuthenticationMode AuthenticationMode { get; set; }
        public event EventHandler<WebRequestEventArgs> ExecutingWebRequest;
        public Web Web { get; }
        public Site Site { get; }

        /// <summary>The site description read by the last ExecuteQuery.</summary>
        internal IDictionary<string, object> Description { get; private set; }

        /// <summary>
        /// The retrievals are ignored and every value of the object can be read after ExecuteQuery,
        /// unlike the client, which fills only the properties asked for and throws when any other
        /// is read.
        /// </summary>
        public void Load<T>(T clientObject, params Expression<Func<T, object>>[] retrievals) where T : ClientObject
        {
            loaded.Add(clientObject);
        }

        public void ExecuteQuery()
        {
            string json = Encoding.UTF8.GetString(Get(Url + "/site.json"));
            Description = (IDictionary<string, object>)new JavaScriptSerializer().DeserializeObject(json);
            try
            {
                // Finding each loaded object in the description fails here, as the server's answer
                // would, when the list or item is not there.
                loaded.ForEach(clientObject => clientObject.Find());
                reads.ForEach(read => read());
            }
            finally
            {
                loaded.Clear();
                reads.Clear();
            }
        }

        internal void AddRead(Action read)
        {
            reads.Add(read);
        }

        internal byte[] GetFile(string serverRelativeUrl)
        {
            return Get(new Uri(Url).GetLeftPart(UriPartial.Authority) + serverRelativeUrl);
        }

        private byte[] Get(string url)
        {
            var request = (HttpWebRequest)System.Net.WebRequest.Create(url);
            request.Credentials = Credentials;
            ExecutingWebRequest?.Invoke(this, new WebRequestEventArgs { WebRequestExecutor = new WebRequestExecutor { WebRequest = request } });
            using (WebResponse response = request.GetResponse())
            using (var content = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(content);
                return content.ToArray();
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// An object of the site; its values are read from the description of the last ExecuteQuery.
    /// </summary>
    public abstract class ClientObject
    {
        internal ClientObject(ClientContext context)
        {
            Context = context;
        }

        internal ClientContext Context { get; }

        internal abstract object Find();

        internal static IDictionary<string, object> Node(object value)
        {
            return (IDictionary<string, object>)value;
        }

        internal static IEnumerable<IDictionary<string, object>> Nodes(IDictionary<string, object> parent, string name)
        {
            object children;
            return parent.TryGetValue(name, out children) ? ((object[])children).Cast<IDictionary<string, object>>() : Enumerable.Empty<IDictionary<string, object>>();
        }

        internal static string Text(IDictionary<string, object> node, string name)
        {
            object value;
            return node.TryGetValue(name, out value) ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
        }
    }

    public class Site : ClientObject
    {
        internal Site(ClientContext context) : base(context)
        {
        }

        /// <summary>The stand-in serves each site as its own site collection.</summary>
        public string Url => Context.Url;

        internal override object Find()
        {
            return Context.Description;
        }
    }

    public class Web : ClientObject
    {
        internal Web(ClientContext context) : base(context)
        {
            Lists = new ListCollection(context);
        }

        public ListCollection Lists { get; }

        public File GetFileByServerRelativeUrl(string serverRelativeUrl)
        {
            return new File(Context, () => serverRelativeUrl);
        }

        internal override object Find()
        {
            return Context.Description;
        }
    }

    public class ListCollection : ClientObject, IEnumerable<List>
    {
        internal ListCollection(ClientContext context) : base(context)
        {
        }

        public List GetById(Guid id)
        {
            return new List(Context, list => new Guid(Text(list, "Id")) == id, id.ToString());
        }

        public List GetByTitle(string title)
        {
            return new List(Context, list => Text(list, "Title") == title, title);
        }

        internal override object Find()
        {
            return Nodes(Context.Description, "Lists").ToList();
        }

        public IEnumerator<List> GetEnumerator()
        {
            return Nodes(Context.Description, "Lists").Select(list => GetById(new Guid(Text(list, "Id")))).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class List : ClientObject
    {
        private readonly Func<IDictionary<string, object>, bool> matches;
        private readonly string name;

        internal List(ClientContext context, Func<IDictionary<string, object>, bool> matches, string name) : base(context)
        {
            this.matches = matches;
            this.name = name;
            Fields = new FieldCollection(this);
            ContentTypes = new ContentTypeCollection(this);
            RootFolder = new Folder(this);
        }

        internal IDictionary<string, object> Data
        {
            get
            {
                IDictionary<string, object> list = Nodes(Context.Description, "Lists").FirstOrDefault(matches);
                if (list == null)
                {
                    // Thrown here as an ArgumentException, where the client throws a
                    // ServerException carrying this message from the server's answer.
                    throw new ArgumentException("List '" + name + "' does not exist at site with URL '" + Context.Url + "'.");
                }
                return list;
            }
        }

        public Guid Id => new Guid(Text(Data, "Id"));
        public string Title => Text(Data, "Title");
        public int BaseTemplate => Convert.ToInt32(Data["BaseTemplate"]);
        public int BaseType => Convert.ToInt32(Data["BaseType"]);
        public string DefaultDisplayFormUrl => Text(Data, "DefaultDisplayFormUrl");
        public Folder RootFolder { get; }
        public FieldCollection Fields { get; }
        public ContentTypeCollection ContentTypes { get; }

        // Loaded by DescargarDocumentos but never read: here so that its Load calls build.
        public bool AllowContentTypes { get; }
        /// <summary>
        /// Each of these always holds its type's default (false, null or an empty Guid), not the
        /// list's own value as in the client.
        /// </summary>
        public object BrowserFileHandling { get; }
        public object DefaultView { get; }
        public bool ServerTemplateCanCreateFolders { get; }
        public object Views { get; }
        public Guid TemplateFeatureId { get; }

        public ListItem GetItemById(int id)
        {
            return new ListItem(this, id);
        }

        public ListItem GetItemById(string id)
        {
            return GetItemById(int.Parse(id, CultureInfo.InvariantCulture));
        }

        public ListItemCollection GetItems(CamlQuery query)
        {
            return new ListItemCollection(this, query);
        }

        internal override object Find()
        {
            return Data;
        }
    }

    public class Folder
    {
        private readonly List list;

        internal Folder(List list)
        {
            this.list = list;
        }

        public string ServerRelativeUrl => ClientObject.Text(list.Data, "RootFolder");
    }

    public class Field
    {
        private readonly IDictionary<string, object> data;

        internal Field(IDictionary<string, object> data)
        {
            this.data = data;
        }

        public string Title => ClientObject.Text(data, "Title");
        public string InternalName => ClientObject.Text(data, "InternalName");
        public bool Hidden => data.ContainsKey("Hidden") && (bool)data["Hidden"];
        public string TypeAsString => ClientObject.Text(data, "TypeAsString");
    }

    public class FieldCollection : ClientObject, IEnumerable<Field>
    {
        private readonly List list;

        internal FieldCollection(List list) : base(list.Context)
        {
            this.list = list;
        }

        internal override object Find()
        {
            return list.Data;
        }

        public IEnumerator<Field> GetEnumerator()
        {
            return Nodes(list.Data, "Fields").Select(field => new Field(field)).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ContentTypeId
    {
        public string StringValue { get; internal set; }
    }

    public class ContentType
    {
        public ContentTypeId Id { get; internal set; }
        public string DocumentTemplateUrl { get; internal set; }
    }

    public class ContentTypeCollection : ClientObject
    {
        private readonly List list;

        internal ContentTypeCollection(List list) : base(list.Context)
        {
            this.list = list;
        }

        public ContentType this[int index]
        {
            get
            {
                IDictionary<string, object> contentType = Nodes(list.Data, "ContentTypes").ElementAt(index);
                return new ContentType { Id = new ContentTypeId { StringValue = Text(contentType, "Id") }, DocumentTemplateUrl = Text(contentType, "DocumentTemplateUrl") };
            }
        }

        internal override object Find()
        {
            return list.Data;
        }
    }

    public class CamlQuery
    {
        public string ViewXml { get; set; }
    }

    public class ListItemCollection : ClientObject, IEnumerable<ListItem>
    {
        private readonly List list;
        private readonly CamlQuery query;

        internal ListItemCollection(List list, CamlQuery query) : base(list.Context)
        {
            this.list = list;
            this.query = query;
        }

        internal override object Find()
        {
            return this.ToList();
        }

        public IEnumerator<ListItem> GetEnumerator()
        {
            // Only the Where of ViewXml is looked at. ViewFields, RowLimit and OrderBy, which the
            // server would apply, change nothing here, so items come back in the order of the
            // description.
            XElement where = string.IsNullOrEmpty(query.ViewXml) ? null : XElement.Parse(query.ViewXml).Descendants("Where").FirstOrDefault();
            return Nodes(list.Data, "Items").Select(item => list.GetItemById(Convert.ToInt32(item["ID"]))).Where(item => Matches(item, where)).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        // A query with no Where takes every item; of the CAML conditions only Neq is known here.
        private static bool Matches(ListItem item, XElement where)
        {
            if (where == null)
            {
                return true;
            }
            XElement condition = where.Elements().Single();
            if (condition.Name != "Neq")
            {
                throw new NotSupportedException("CAML " + condition.Name);
            }
            return Convert.ToString(item[condition.Element("FieldRef").Attribute("Name").Value], CultureInfo.InvariantCulture) != condition.Element("Value").Value;
        }
    }

    public class ListItem : ClientObject
    {
        private readonly List list;
        private readonly int id;

        internal ListItem(List list, int id) : base(list.Context)
        {
            this.list = list;
            this.id = id;
            File = new File(Context, () => Text(Data, "FileRef"));
        }

        public File File { get; }

        private IDictionary<string, object> Data
        {
            get
            {
                IDictionary<string, object> item = Nodes(list.Data, "Items").FirstOrDefault(node => Convert.ToInt32(node["ID"]) == id);
                if (item == null)
                {
                    // An ArgumentException here, where the client throws a ServerException with
                    // this message.
                    throw new ArgumentException("Item does not exist. It may have been deleted by another user.");
                }
                return item;
            }
        }

        public object this[string fieldName]
        {
            get
            {
                object value;
                if (!Data.TryGetValue(fieldName, out value) || value == null)
                {
                    return null;
                }
                Field field = list.Fields.FirstOrDefault(f => f.InternalName == fieldName);
                switch (field?.TypeAsString)
                {
                    case "User":
                        return Lookup<FieldUserValue>(value);
                    case "UserMulti":
                        return ((object[])value).Select(Lookup<FieldUserValue>).ToArray();
                    case "Lookup":
                        return Lookup<FieldLookupValue>(value);
                    case "LookupMulti":
                        return ((object[])value).Select(Lookup<FieldLookupValue>).ToArray();
                    case "URL":
                        return new FieldUrlValue { Url = Text(Node(value), "Url"), Description = Text(Node(value), "Description") };
                    case "MultiChoice":
                        return ((object[])value).Cast<string>().ToArray();
                    case "DateTime":
                        return DateTime.Parse((string)value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                    default:
                        return value;
                }
            }
        }

        private static T Lookup<T>(object value) where T : FieldLookupValue, new()
        {
            return new T { LookupId = Convert.ToInt32(Node(value)["LookupId"]), LookupValue = Text(Node(value), "LookupValue") };
        }

        internal override object Find()
        {
            return Data;
        }
    }

    public class FieldLookupValue
    {
        public int LookupId { get; set; }
        public string LookupValue { get; set; }
    }

    public class FieldUserValue : FieldLookupValue
    {
    }

    public class FieldUrlValue
    {
        public string Url { get; set; }
        public string Description { get; set; }
    }

    public class ClientResult<T>
    {
        public T Value { get; internal set; }
    }

    public class FileInformation
    {
        public Stream Stream { get; internal set; }
    }

    public class File : ClientObject
    {
        private readonly Func<string> serverRelativeUrl;

        internal File(ClientContext context, Func<string> serverRelativeUrl) : base(context)
        {
            this.serverRelativeUrl = serverRelativeUrl;
        }

        public string ServerRelativeUrl => serverRelativeUrl();

        /// <summary>The file's bytes, read from the server by the next ExecuteQuery.</summary>
        public ClientResult<Stream> OpenBinaryStream()
        {
            var result = new ClientResult<Stream>();
            Context.AddRead(() => result.Value = new MemoryStream(Context.GetFile(ServerRelativeUrl)));
            return result;
        }

        /// <summary>Reads the file's bytes from the server at once.</summary>
        public static FileInformation OpenBinaryDirect(ClientContext context, string serverRelativeUrl)
        {
            return new FileInformation { Stream = new MemoryStream(context.GetFile(serverRelativeUrl)) };
        }

        internal override object Find()
        {
            // Only the URL is worked out here, so a file that is not there goes unnoticed until
            // its bytes are read. In the client, loading such a file makes ExecuteQuery throw.
            return ServerRelativeUrl;
        }
    }
}
