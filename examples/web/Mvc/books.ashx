<%@ WebHandler Language="C#" Class="Books" %>
using System.Web;
using PhantomDb.Core;
using PhantomDb.Helpers;
using PhantomDb.MVC;

// Lists the books that the console example stores, through the schema of this app's Web.config.
public class Books : IHttpHandler
{
    public bool IsReusable { get { return false; } }

    public void ProcessRequest(HttpContext context)
    {
        context.Response.ContentType = "text/plain";
        Schema schema = PhantomMvc.Get("library");
        foreach (object[] row in DataSetHelper.GetValues(schema.Handler.ExecuteQuery("SELECT Id, Title, Year FROM books ORDER BY Id")))
            context.Response.Write(string.Join(" | ", row) + "\n");
        context.Response.Write("schemas: " + PhantomMvc.E.Schemas.Count + "\n");
    }
}
