/*
 * Checks the configuration layer. The app config must build the main and traced schemas with their
 * handler, context, dialect and trace settings, connection-string placeholders must be replaced,
 * and each kind of bad section must stop Configure with its own message. FileConfigurator reads
 * the section from a temporary file instead of the app config, and its Save does nothing.
 */
using System;
using System.Configuration;
using System.IO;
using PhantomDb.Config;
using PhantomDb.Config.App;
using PhantomDb.Mysql;
using Xunit;
using Cfg = PhantomDb.Config.Configuration;

namespace PhantomDb.Tests
{
    public class ConfigTests : Db
    {
        [Fact]
        public void AppConfigBuildsEverySchema()
        {
            new PhantomAppConfig().Configure();

            Assert.IsType<MysqlHandler>(Main.Handler);
            Assert.IsType<MysqlContext>(Main.Context);
            Assert.Equal("MySQL", Main.Dialect.DialectType);
            Assert.False(Main.Handler.TraceSql);
            var traced = PhantomConfig.Get("traced");
            Assert.Equal("Generic", traced.Dialect.DialectType);
            Assert.True(traced.Handler.TraceSql);
            Assert.Equal("traced: {0}", traced.Handler.TraceFormat);
            // An unknown schema name gives null rather than throwing.
            Assert.Null(PhantomConfig.Get("missing"));
        }

        [Fact]
        public void PlaceholdersAreReplacedEverywhere()
        {
            // current_dir appears twice so the check covers a repeated placeholder, not just the
            // first one.
            string parsed = new PhantomAppConfig().ParseConnectionString("a=$(current_dir);b=$(app_data);c=$(current_dir)");

            string appData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            Assert.Equal("a=" + System.Environment.CurrentDirectory + ";b=" + appData + ";c=" + System.Environment.CurrentDirectory, parsed);
        }

        private class FileConfigurator : AbstractConfigurator
        {
            public string File;
            protected override Cfg.Phantom GetSection()
            {
                var map = new ExeConfigurationFileMap { ExeConfigFilename = File };
                return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).GetSection("Phantom") as Cfg.Phantom;
            }
            protected override void Save(Core.Environment e) { }
        }

        /// <summary>
        /// Each case writes a config file with the given Phantom section, covering none at all, a
        /// blank handler, an unknown context type and an unknown handler type, and the exception
        /// message must match exactly.
        /// </summary>
        [Theory]
        [InlineData("", "PhantomDv.MVC configuration error.")]
        [InlineData("<Phantom><Schemas><Schema name='a' context='generic' handler=' ' connection='c' /></Schemas></Phantom>", "Error, the database handler can't be null or empty.")]
        [InlineData("<Phantom><Schemas><Schema name='a' context='No.Such' handler='PhantomDb.Mysql.MysqlHandler, PhantomDb.Mysql' connection='c' /></Schemas></Phantom>", "No se ha podido generar el contexto No.Such")]
        [InlineData("<Phantom><Schemas><Schema name='a' context='generic' handler='No.Such' connection='c' /></Schemas></Phantom>", "No se ha podido generar el manejador No.Such")]
        public void ConfigurationErrorsStopTheSetup(string section, string message)
        {
            string file = Path.GetTempFileName();
            // The section must be declared in configSections for GetSection to return it as a
            // Phantom object.
            System.IO.File.WriteAllText(file, "<configuration><configSections><section name='Phantom' type='PhantomDb.Config.Configuration.Phantom, PhantomDb.Config' /></configSections>" + section + "</configuration>");

            var error = Assert.ThrowsAny<Exception>(() => new FileConfigurator { File = file }.Configure());

            Assert.Equal(message, error.Message);
        }
    }
}
