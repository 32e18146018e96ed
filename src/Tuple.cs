/*
 * Immutable two-value struct whose equality and hash code come from both components via their
 * default comparers.
 */
using System;

public struct Tuple<T,U> : IEquatable<Tuple<T,U>>
{
    private readonly T first;
    private readonly U second;

    public Tuple(T first, U second)
    {
        this.first = first;
        this.second = second;
    }

    public override int GetHashCode()
    {
        // XOR makes equal components hash to 0 and, when T and U match, (a, b) and (b, a) share a
        // hash.
        return System.Collections.Generic.EqualityComparer<T>.Default.GetHashCode(first)
            ^ System.Collections.Generic.EqualityComparer<U>.Default.GetHashCode(second);
    }

    public override bool Equals(object obj)
    {
        // Exact runtime type check, then the typed comparison on the unboxed value.
        if(obj == null || GetType() != obj.GetType()) {
            return false;
        }

        return Equals((Tuple<T, U>)obj);
    } 

    public bool Equals(Tuple<T, U> other)
    {
        return System.Collections.Generic.EqualityComparer<T>.Default.Equals(first, other.first)
            && System.Collections.Generic.EqualityComparer<U>.Default.Equals(second, other.second);
    }
}
