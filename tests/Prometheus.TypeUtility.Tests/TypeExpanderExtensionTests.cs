/*
 * Checks the dotted-path property helpers, the time format and the collection conversions against
 * small nested Person and Size objects. Each test builds a fresh Person from MakePerson, so a
 * write in one test never reaches another.
 */
using System;
using System.Collections.ObjectModel;
using Xunit;

namespace Prometheus.TypeUtility.Tests
{
    public class TypeExpanderExtensionTests
    {
        /// <summary>
        /// Size is a struct, so the Size property getter returns a copy. Setting Child.Size.Width
        /// only passes its test if the altered copy is written back through the Size property.
        /// </summary>
        public struct Size
        {
            public int Width { get; set; }
        }

        public class Person
        {
            public string Name { get; set; }

            public Person Child { get; set; }

            public Size Size { get; set; }
        }

        static Person MakePerson()
        {
            return new Person { Name = "Anna", Child = new Person { Name = "Ivan" } };
        }

        [Fact]
        public void GetPropertyWalksPath()
        {
            var person = MakePerson();

            Assert.Equal("Ivan", person.GetProperty("Child.Name"));
            Assert.Equal("Anna", person.GetProperty<string>("Name"));
            // An empty path names the object itself, so the same instance comes back.
            Assert.Same(person, person.GetProperty(""));
        }

        [Fact]
        public void GetPropertyOfMissingNameThrowsOrGivesNull()
        {
            var person = MakePerson();

            // Names are matched case-sensitively. The lowercase name is not found and, like the
            // absent Age, throws rather than giving null.
            Assert.Throws<InvalidOperationException>(() => person.GetProperty("Child.name"));
            Assert.Throws<InvalidOperationException>(() => person.GetProperty("Age"));
            Assert.Null(person.GetPropertyOrNull("Child.Age"));
            Assert.Equal("Ivan", person.GetPropertyOrNull("Child.Name"));
        }

        [Fact]
        public void SetPropertySetsLastOfPath()
        {
            var person = MakePerson();

            person.SetProperty("Child.Name", "Petr");
            // An empty path has no last name to set, so this call is expected to change nothing.
            // The assertion below checks that Name is still Anna.
            person.SetProperty("", "Olga");
            person.SetProperty("Child.Size.Width", 5);

            Assert.Equal("Petr", person.Child.Name);
            Assert.Equal("Anna", person.Name);
            Assert.Equal(5, person.Child.Size.Width);
        }

        [Fact]
        public void SetPropertyOfMissingNameThrows()
        {
            var person = MakePerson();

            Assert.Throws<InvalidOperationException>(() => person.SetProperty("Child.Age", 5));
            Assert.Throws<InvalidOperationException>(() => person.SetProperty("Parent.Name", "Olga"));
        }

        [Fact]
        public void HasPropertyChecksEveryName()
        {
            var person = MakePerson();

            Assert.True(person.HasProperty("Child.Name"));
            Assert.True(person.HasProperty(""));
            Assert.False(person.HasProperty("Child.name"));
            Assert.False(person.HasProperty("Parent.Name"));
            Assert.False(((object)null).HasProperty("Name"));
        }

        /// <summary>
        /// Hours appear only when nonzero and are not wrapped at a day, so 26 hours stay 26.
        /// Minutes are padded to two digits only after an hour part.
        /// </summary>
        [Theory]
        [InlineData(0, 1, 5, "1:05")]
        [InlineData(2, 3, 45, "2:03:45")]
        [InlineData(26, 0, 7, "26:00:07")]
        public void ToHHMMSSShowsHoursOnlyWhenThereAreAny(int hours, int minutes, int seconds, string expected)
        {
            Assert.Equal(expected, new TimeSpan(hours, minutes, seconds).ToHHMMSS());
        }

        [Fact]
        public void CollectionsKeepOrder()
        {
            // The order 3, 1, 2 is unsorted, so a conversion that reordered items would fail.
            ObservableCollection<int> collection = new[] { 3, 1, 2 }.ToObservableCollection();

            Assert.Equal(new[] { 3, 1, 2 }, collection);
            Assert.Equal(new[] { 3, 1, 2 }, collection.ToArray2());
        }
    }
}
