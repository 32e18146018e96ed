/*
 * Abstract base holding one Unity object field for subclasses to carry.
 */
using UnityEngine;

public abstract class DelegateParameters {
    public Object param;
}
