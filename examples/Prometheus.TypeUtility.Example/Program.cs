/*
 * Runs each helper once against a two-level Employee and prints the results. It covers dotted-path
 * property reads and writes, a time format, a list turned into an observable collection, two
 * events with generic argument objects, and an exception carrying a note.
 */
using System;
using System.Collections.Generic;

namespace Prometheus.TypeUtility.Example
{
    public class Employee
    {
        public string Name { get; set; }

        public Employee Manager { get; set; }
    }

    public static class Program
    {
        static event EventHandler<GenericEventArgs<string>> Hired;

        static event EventHandler<GenericEventArgs2<string, TimeSpan>> Worked;

        public static void Main()
        {
            var employee = new Employee { Name = "Anna", Manager = new Employee { Name = "Ivan" } };

            Console.WriteLine("Manager.Name: " + employee.GetProperty("Manager.Name"));
            employee.SetProperty("Manager.Name", "Petr");
            Console.WriteLine("Manager.Name after SetProperty: " + employee.GetProperty<string>("Manager.Name"));
            Console.WriteLine("HasProperty(Manager.Name): " + employee.HasProperty("Manager.Name"));
            // Employee has no Phone, so this prints False. GetProperty with the same path would
            // throw InvalidOperationException, so the next line uses GetPropertyOrNull instead.
            Console.WriteLine("HasProperty(Manager.Phone): " + employee.HasProperty("Manager.Phone"));
            Console.WriteLine("GetPropertyOrNull(Manager.Phone) is null: " + (employee.GetPropertyOrNull("Manager.Phone") == null));

            // This is one hour, two minutes and five seconds. Because the hours are nonzero,
            // ToHHMMSS shows them and gives 1:02:05.
            var worked = new TimeSpan(1, 2, 5);
            Console.WriteLine("ToHHMMSS: " + worked.ToHHMMSS());

            var names = new List<string> { "Anna", "Ivan", "Petr" }.ToObservableCollection();
            Console.WriteLine("ObservableCollection: " + string.Join(", ", names));
            Console.WriteLine("ToArray2: " + names.ToArray2().Length + " items");

            // The handlers are attached before the events are raised. Raising an event with no
            // subscribers invokes a null delegate and throws.
            Hired += (sender, e) => Console.WriteLine("Hired: " + e.Parameter);
            Worked += (sender, e) => Console.WriteLine("Worked: " + e.Parameter1 + " " + e.Parameter2.ToHHMMSS());
            Hired(null, new GenericEventArgs<string>(employee.Name));
            Worked(null, new GenericEventArgs2<string, TimeSpan>(employee.Name, worked));

            try
            {
                throw new SomethingInvalidException(42);
            }
            catch (SomethingInvalidException e)
            {
                Console.WriteLine("SomethingInvalidException note: " + e.CustomData);
            }
        }
    }
}
