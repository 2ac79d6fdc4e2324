/*
 * Configures from the application config, gets the schema named library, makes sure the books
 * table exists, and then runs each kind of Crud call on Book: insert, get by key, update, list,
 * and delete by key and by where text.
 */
using System;
using PhantomDb.Config.App;
using PhantomDb.Core;
using PhantomDb.Entidades;
using PhantomDb.Ext.Crud;

namespace PhantomDb.Example
{
    [Tabla("books")]
    public class Book
    {
        [Clave]
        public int Id { get; set; }
        public string Title { get; set; }
        public int Year { get; set; }

        public override string ToString() { return Id + ": " + Title + " (" + Year + ")"; }
    }

    public static class Program
    {
        public static void Main()
        {
            new PhantomAppConfig().Configure();
            Schema schema = PhantomConfig.Get("library");
            schema.Handler.ExecuteQuery("CREATE TABLE IF NOT EXISTS books (Id INT PRIMARY KEY, Title VARCHAR(100), Year INT)");

            var books = CrudGen.Gen<Crud<Book>>(schema);
            // Removes rows with keys 1 and 2 left from an earlier run, so the inserts below do not
            // clash on the primary key.
            books.Delete("Id IN (1, 2)"); // so that the example can run again

            books.Insert(new Book { Id = 1, Title = "Don Quijote", Year = 1604 });
            books.Insert(new Book { Id = 2, Title = "La Celestina", Year = 1499 });

            // Only the key is set on the probe; the Book read back holds every column.
            Book quijote = books.Get(new Book { Id = 1 });
            quijote.Year = 1605;
            books.Update(quijote);

            Console.WriteLine("All books:");
            foreach (Book book in books.List())
                Console.WriteLine("  " + book);
            Console.WriteLine("By key 1: " + books.Get(new Book { Id = 1 }));

            books.Delete(new Book { Id = 2 });
            Console.WriteLine("After deleting 2: " + books.List().Count + " book(s) left");
        }
    }
}
