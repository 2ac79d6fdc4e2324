/*
 * Runs Crud<Person> against the main schema's people table, which Db's constructor empties before
 * each test. The tests cover every call in one pass, the change-only update from an old row, null
 * from Get on missing rows or bad SQL, and the choice of schema by the entity's Esquema.
 */
using System;
using System.Linq;
using PhantomDb.Config.App;
using PhantomDb.Ext.Crud;
using PhantomDb.Helpers;
using Xunit;

namespace PhantomDb.Tests
{
    public class CrudTests : Db
    {
        private readonly Crud<Person> crud = CrudGen.Gen<Crud<Person>>(Main);

        private Person Ana() { return new Person { Id = 1, Name = "Ana", Age = 30, Mood = Mood.Calm, Born = new DateTime(1990, 5, 1) }; }

        [Fact]
        public void EveryCrudCallWorksOnMariaDb()
        {
            crud.Insert(Ana());
            // Save on a new key inserts, while the later Save of bob updates the existing row.
            crud.Save(new Person { Id = 2, Name = "Bob", Mood = Mood.Angry });
            Assert.True(crud.Exists(new Person { Id = 2 }));
            Assert.True(crud.Exists("Name = 'Bob'"));

            var bob = crud.Get(new Person { Id = 2 });
            Assert.Equal("Bob", bob.Name);
            Assert.Null(bob.Age);
            Assert.Equal(Mood.Angry, bob.Mood);
            Assert.Equal(new DateTime(1990, 5, 1), crud.Get("Id = 1").Born);

            bob.Age = 40;
            crud.Save(bob);
            // Only Name is written, so Ana's Age stays 30 while her name becomes Anna.
            crud.Update(new Person { Id = 1, Name = "Anna", Age = 31 }, "Name");
            // Only Age is written, so Bob gets Age 1 and keeps his name.
            crud.Update(new Person { Id = 2, Name = "Bobby", Age = 1 }, new Entidades.EditValue("Age"));
            Assert.Equal(new[] { "Anna 30", "Bob 1" }, crud.List().OrderBy(p => p.Id).Select(p => p.Name + " " + p.Age));

            // Only Name is loaded, so Age stays null on the returned object.
            var partial = crud.Get(new Person { Id = 1 }, "Name");
            Assert.Equal("Anna", partial.Name);
            Assert.Null(partial.Age);
            Assert.Equal(1, crud.Get("Id = 2", "Age").Age);
            // The filter uses Age alone, since Id 0, the null Name and the default Mood are
            // skipped.
            Assert.Equal("Anna", crud.GetFromFilter(new Person { Age = 30 }).Name);
            Assert.Single(crud.List("Age > 20"));
            Assert.Null(crud.List("Id = 1", "Name")[0].Age);
            crud.Insert(new Person { Id = 3, Name = "Anna", Mood = Mood.Calm });
            // Rows 1 and 3 are Calm and Bob is Angry, so two distinct moods come back.
            Assert.Equal(2, crud.ListDistinct(null, "Mood").Count);

            crud.Delete(new Person { Id = 3 });
            crud.Delete("Name = 'Bob'");
            Assert.Equal(new[] { 1 }, crud.List().Select(p => p.Id));
            Assert.Equal(5, DataSetHelper.GetValueAsInt32(crud.ExecuteFunction("phantom_add", 2, 3)));
            Assert.Equal(1, DataSetHelper.GetValueAsInt32(crud.ExecuteQuery("SELECT COUNT(*) FROM people")));
        }

        [Fact]
        public void UpdateWithAnOldRowWritesOnlyWhatChanged()
        {
            crud.Insert(Ana());
            var old = Ana();
            var row = Ana();
            row.Id = 7;
            row.Name = "Ana Maria";
            // Changes the stored Age and Name outside the Crud, so the checks below show which
            // columns the update wrote.
            Main.Handler.ExecuteQuery("UPDATE people SET Age = 99, Name = 'elsewhere'");

            // Old and row differ only in Id and Name, so only those are written, by the old key 1,
            // and Age keeps the 99 set above.
            crud.Update(row, old);

            var stored = crud.Get(new Person { Id = 7 });
            Assert.Equal("Ana Maria", stored.Name);
            Assert.Equal(99, stored.Age);
            Assert.False(crud.Exists(old));
        }

        [Fact]
        public void GetGivesNullOnFailure()
        {
            crud.Insert(Ana());

            Assert.Null(crud.Get(new Person { Id = 5 }));
            Assert.Null(crud.Get(new Person { Id = 5 }, "Name"));
            Assert.Null(crud.Get("Id = 5"));
            // Invalid SQL also gives null rather than an exception.
            Assert.Null(crud.Get("no such column = 1"));
            Assert.Null(crud.GetFromFilter(new Person { Name = "Nobody" }));
        }

        [Fact]
        public void EnvironmentPicksTheSchemaNamedByTheEntity()
        {
            string log = TraceOf(() =>
            {
                CrudGen.Gen<Crud<TracedPerson>>(PhantomConfig.E).List();
                CrudGen.Gen<Crud<Person>>(PhantomConfig.E).List();
            });

            // Only TracedPerson, whose Esquema is traced, goes through the traced handler and its
            // generic dialect, so the log holds one statement with plain names.
            Assert.Equal("traced: SELECT Id, Name FROM people" + System.Environment.NewLine, log);
        }
    }
}
