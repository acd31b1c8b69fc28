/*
 * Holds two values of separate types in one mutable, serializable object; either value can be
 * replaced through its property at any time.
 */
using System;


namespace PrinoRen
{
    /// <summary>
    /// Represents a 2-tuple, or pair.
    /// </summary>
    [Serializable]
    public sealed class Pair<F, S>
    {
        private F _first;
        private S _second;
        /// <summary>
        /// Leaves both fields at their type defaults, such as null or 0.
        /// </summary>
        public Pair()
        {
        }
        public Pair(F first, S second)
        {
            _first = first;
            _second = second;
        }
        public F First
        {
            get { return _first; }
            set { _first = value; }
        }
        public S Second
        {
            get { return _second; }
            set { _second = value; }
        }
    }
}
