/*
 * Splits a string on the given delimiter characters once, at construction, and enumerates the
 * pieces in order through a typed enumerator and a non-generic one, so foreach works either way.
 * Empty pieces between adjacent delimiters are kept, because Split is called with default options.
 * The constructor is private, so instances can only be created inside this class.
 */
using System;
using System.Collections;
namespace Rallato.Controls.Notation
{
    public class Tokens : IEnumerable
    {
        private readonly string[] elements;

        private Tokens(string source, char[] delimiters)
        {
            elements = source.Split(delimiters);
        }

        public TokenEnumerator GetEnumerator()
        {
            return new TokenEnumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new TokenEnumerator(this);
        }

        public class TokenEnumerator : IEnumerator
        {
            private readonly Tokens t;
            // Enumerators are positioned before the first element until the first MoveNext() call.
            private int position = -1;

            public TokenEnumerator(Tokens t)
            {
                this.t = t;
            }

            public bool MoveNext()
            {
                // Moves forward only while another element exists. For the pieces ["a", "b"], the
                // position goes from -1 to 0 to 1, and the third call returns false with the
                // position left at 1.
                if (position < t.elements.Length - 1)
                {
                    position++;
                    return true;
                }
                else
                {
                    return false;
                }
            }

            public void Reset()
            {
                position = -1;
            }

            public string Current
            {
                get
                {
                    // Reading Current before the first MoveNext indexes -1 and throws
                    // IndexOutOfRangeException.
                    return t.elements[position];
                }
            }

            object IEnumerator.Current
            {
                get
                {
                    return t.elements[position];
                }
            }
        }
    }
}
