/*
 * Checks that the generic event argument classes hand their constructor values to handlers, and
 * that SomethingInvalidException keeps its note or its inner exception.
 */
using System;
using Xunit;

namespace Prometheus.TypeUtility.Tests
{
    public class TypeUtilityTests
    {
        event EventHandler<GenericEventArgs<string>> Named;

        event EventHandler<GenericEventArgs2<string, int>> Counted;

        [Fact]
        public void EventsCarryParameters()
        {
            string name = null;
            GenericEventArgs2<string, int> counted = null;
            // The handlers copy what they receive into locals, so the assertions can read it after
            // the events are raised. They must be attached first, or raising would invoke a null
            // delegate.
            Named += (sender, e) => name = e.Parameter;
            Counted += (sender, e) => counted = e;

            Named(this, new GenericEventArgs<string>("Anna"));
            Counted(this, new GenericEventArgs2<string, int>("Ivan", 7));

            Assert.Equal("Anna", name);
            Assert.Equal("Ivan", counted.Parameter1);
            Assert.Equal(7, counted.Parameter2);
        }

        [Fact]
        public void SomethingInvalidExceptionHoldsNote()
        {
            var inner = new FormatException();

            Assert.Equal(42, new SomethingInvalidException(42).CustomData);
            Assert.Same(inner, new SomethingInvalidException(inner).InnerException);
        }
    }
}
