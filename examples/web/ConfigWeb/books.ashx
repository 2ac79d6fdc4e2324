<%@ WebHandler Language="C#" Class="Books" %>
using System.Linq;
using System.Threading;
using System.Web;
using PhantomDb.Config.Web;
using PhantomDb.Core;
using PhantomDb.Helpers;

// Lists the books that the console example stores, through the schema of this app's Web.config.
public class Books : IHttpHandler
{
    public bool IsReusable { get { return false; } }

    public void ProcessRequest(HttpContext context)
    {
        context.Response.ContentType = "text/plain";
        Schema schema = PhantomConfig.Get("library");
        foreach (object[] row in DataSetHelper.GetValues(schema.Handler.ExecuteQuery("SELECT Id, Title, Year FROM books ORDER BY Id")))
            context.Response.Write(string.Join(" | ", row) + "\n");
        context.Response.Write(schema.Handler.Connection.Split(';').First(p => p.StartsWith("CertificateFile=")) + "\n");

        PhantomConfig.Parallel();
        string seen = null;
        var thread = new Thread(() => seen = PhantomConfig.E.Get("library").Name);
        thread.Start();
        thread.Join();
        context.Response.Write("background thread sees schema: " + seen + "\n");
    }
}
