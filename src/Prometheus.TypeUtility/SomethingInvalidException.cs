/*
 * Exception holding an optional integer CustomData fixed at construction; only the int constructor
 * sets it, so other constructors report zero.
 */
using System;

namespace Prometheus.TypeUtility
{
    /// <summary>
    /// Исключение если сомневаешься, что все хорошо. Хранит об этом памятку.
    /// </summary>
    public class SomethingInvalidException : Exception
    {
        private readonly int _customData;

        /// <summary>
        /// Wraps the inner exception with an empty message rather than the default one.
        /// </summary>
        public SomethingInvalidException(Exception innerException)
            : base(string.Empty, innerException)
        {
        }

        public SomethingInvalidException()
        {
        }

        public SomethingInvalidException(int customData)
        {
            _customData = customData;
        }

        public int CustomData
        {
            get { return _customData; }
        }
    }
}
