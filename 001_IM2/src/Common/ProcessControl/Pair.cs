namespace Evvinia.Utils
{
    /// <summary>
    /// Two values held together.
    /// </summary>
    public class Pair<TFirst, TSecond>
    {
        public Pair(TFirst first, TSecond second)
        {
            First = first;
            Second = second;
        }

        public TFirst First { get; private set; }

        public TSecond Second { get; private set; }

        /// <summary>
        /// Pairs are equal when both their values are (so that a pair can be a dictionary key).
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as Pair<TFirst, TSecond>;
            return other != null
                && System.Collections.Generic.EqualityComparer<TFirst>.Default.Equals(First, other.First)
                && System.Collections.Generic.EqualityComparer<TSecond>.Default.Equals(Second, other.Second);
        }

        public override int GetHashCode()
        {
            int first = First == null ? 0 : First.GetHashCode();
            int second = Second == null ? 0 : Second.GetHashCode();
            return (first * 397) ^ second;
        }

        /// <summary>
        /// Orders pairs by their first values (for List.Sort).
        /// </summary>
        public static int CompareFirst(Pair<TFirst, TSecond> x, Pair<TFirst, TSecond> y)
        {
            return System.Collections.Generic.Comparer<TFirst>.Default.Compare(x.First, y.First);
        }

        /// <summary>
        /// The second value of a pair (for List.ConvertAll).
        /// </summary>
        public static TSecond SelectSecond(Pair<TFirst, TSecond> pair)
        {
            return pair.Second;
        }
    }
}
