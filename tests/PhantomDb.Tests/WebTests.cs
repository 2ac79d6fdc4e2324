/*
 * Tests the example web apps by fetching their books.ashx pages over local HTTP and comparing the
 * body text with the expected output. The Served fixture runs once for the class: it uses serve.sh
 * to start the examples plus a copy of ConfigWeb whose Web.config handler is a single space, and
 * it stops them on dispose. Before each test, the constructor resets a books table to two known
 * rows.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using Xunit;

namespace PhantomDb.Tests
{
    /// <summary>
    /// Serves the web apps of examples/web as the README does, with one more app: ConfigWeb with
    /// a blank handler.
    /// </summary>
    public class WebTests : Db, IClassFixture<WebTests.Served>
    {
        /// <summary>
        /// Climbs five directories from the build output folder to reach examples/web.
        /// </summary>
        private static readonly string Web = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../examples/web"));

        public class Served : IDisposable
        {
            public Served()
            {
                string blank = Path.Combine(Path.GetTempPath(), "phantomdb-apps/BlankHandler");
                // The sed swaps the quoted handler value for one space, which triggers the error
                // checked in the last test; bin is symlinked so the copy uses ConfigWeb's
                // assemblies, and mkdir -p and ln -sfn let reruns succeed.
                Bash("mkdir -p " + blank + " && cd " + blank + " && cp " + Web + "/ConfigWeb/Global.asax . && ln -sfn " + Web + "/ConfigWeb/bin bin"
                    + " && sed 's/handler=\"[^\"]*\"/handler=\" \"/' " + Web + "/ConfigWeb/Web.config > Web.config && bash " + Web + "/serve.sh " + blank);
            }

            public void Dispose()
            {
                Bash("bash " + Web + "/serve.sh stop");
            }

            private static void Bash(string command)
            {
                // Escapes inner double quotes so the sed pattern survives being wrapped in bash -c
                // "...".
                var process = Process.Start(new ProcessStartInfo("bash", "-c \"" + command.Replace("\"", "\\\"") + "\"") { UseShellExecute = false });
                process.WaitForExit();
                // A failing command fails fixture setup, so no test in the class runs.
                Assert.Equal(0, process.ExitCode);
            }
        }

        public WebTests()
        {
            // IF NOT EXISTS followed by DELETE gives every run the same two rows, whatever an
            // earlier run left.
            Main.Handler.ExecuteQuery("CREATE TABLE IF NOT EXISTS books (Id INT PRIMARY KEY, Title VARCHAR(100), Year INT)");
            Main.Handler.ExecuteQuery("DELETE FROM books");
            Main.Handler.ExecuteQuery("INSERT INTO books VALUES (1, 'Don Quijote', 1605), (2, 'La Celestina', 1499)");
        }

        private static string Get(string app)
        {
            var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:8080/" + app + "/books.ashx");
            request.Proxy = null;
            WebResponse response;
            try { response = request.GetResponse(); }
            catch (WebException e) { response = e.Response; }
            using (var reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }

        [Fact]
        public void ConfigWebServesRowsWithMappedPathsAndBackgroundThreads()
        {
            Assert.Equal("1 | Don Quijote | 1605\n2 | La Celestina | 1499\n"
                + "CertificateFile=" + Web + "/ConfigWeb/App_Data/client.pfx\n"
                + "background thread sees schema: library\n", Get("ConfigWeb"));
        }

        [Fact]
        public void MvcServesRows()
        {
            Assert.Equal("1 | Don Quijote | 1605\n2 | La Celestina | 1499\nschemas: 1\n", Get("Mvc"));
        }

        [Fact]
        public void BlankHandlerInWebConfigStopsTheSetup()
        {
            // The apostrophe is HTML-encoded in the page.
            Assert.Contains("Error, the database handler can&#39;t be null or empty.", Get("BlankHandler"));
        }
    }
}
