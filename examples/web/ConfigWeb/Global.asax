<%@ Application Language="C#" %>
<script runat="server">
    void Application_Start(object sender, EventArgs e)
    {
        new PhantomDb.Config.Web.PhantomWebConfig().Configure();
    }
</script>
