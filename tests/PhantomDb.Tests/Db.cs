/*
 * Shared base for the tests. It declares Person and TracedPerson, which map the same people table
 * but name different schemas. It configures once, creates the table and the phantom_add function,
 * and empties people before each test. Parallel runs are off for the assembly because every test
 * shares that table and the global trace listeners.
 */
using System;
using System.Diagnostics;
using System.IO;
using PhantomDb.Config.App;
using PhantomDb.Core;
using PhantomDb.Entidades;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PhantomDb.Tests
{
    public enum Mood { Calm = 1, Angry = 2 }

    [Tabla("people")]
    public class Person
    {
        [Clave]
        public int Id { get; set; }
        public string Name { get; set; }
        public int? Age { get; set; }
        public Mood Mood { get; set; }
        public DateTime? Born { get; set; }
    }

    [Tabla("people", Esquema = "traced")]
    public class TracedPerson
    {
        [Clave]
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Configures from this project's App.config once, and empties the people table for each test.
    /// </summary>
    public abstract class Db
    {
        static Db()
        {
            new PhantomAppConfig().Configure();
            Main.Handler.ExecuteQuery("CREATE TABLE IF NOT EXISTS people (Id INT PRIMARY KEY, Name VARCHAR(50), Age INT NULL, Mood INT, Born DATETIME NULL)");
            // phantom_add returns the sum of its two arguments, for the ExecuteFunction check.
            Main.Handler.ExecuteQuery("CREATE FUNCTION IF NOT EXISTS phantom_add(a INT, b INT) RETURNS INT DETERMINISTIC RETURN a + b");
        }

        protected static Schema Main { get { return PhantomConfig.Get("main"); } }

        protected Db()
        {
            // xUnit builds a new instance for each test, so this delete runs before each one.
            Main.Handler.ExecuteQuery("DELETE FROM people");
        }

        /// <summary>
        /// What the action writes to System.Diagnostics.Trace.
        /// </summary>
        protected static string TraceOf(Action action)
        {
            var log = new StringWriter();
            var listener = new TextWriterTraceListener(log);
            Trace.Listeners.Add(listener);
            try { action(); }
            finally { Trace.Listeners.Remove(listener); }
            // Flushed after the listener is removed, so what was written reaches the StringWriter
            // before it is read.
            listener.Flush();
            return log.ToString();
        }
    }
}
