/*
 * Event data carrying one typed value; the parameterless constructor leaves Parameter at its
 * default.
 */
using System;

namespace Prometheus.TypeUtility
{
    public class GenericEventArgs<T> : EventArgs
    {
        public GenericEventArgs()
        {
        }

        public GenericEventArgs(T parameter)
        {
            Parameter = parameter;
        }

        public T Parameter { get; set; }
    }
}
