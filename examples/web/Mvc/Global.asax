<%@ Application Language="C#" %>
<script runat="server">
    void Application_Start(object sender, EventArgs e)
    {
        PhantomDb.MVC.PhantomConfigurator.Configure();
    }
</script>
