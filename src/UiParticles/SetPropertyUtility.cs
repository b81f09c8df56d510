/*
 * Assign-if-changed helpers: each writes the new value through the ref only when it differs, and
 * returns true just in that case, so callers can skip follow-up work when nothing changed.
 */
using UnityEngine;

namespace UiParticles
{
    internal static class SetPropertyUtility
    {
        public static bool SetColor(ref Color currentValue, Color newValue)
        {
            // Channels are compared with exact float equality, so even a tiny difference counts as
            // a change.
            if ((currentValue.r == newValue.r) && (currentValue.g == newValue.g) && (currentValue.b == newValue.b) && (currentValue.a == newValue.a))
                return false;

            currentValue = newValue;
            return true;
        }

        public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
        {
            if (currentValue.Equals(newValue))
                return false;

            currentValue = newValue;
            return true;
        }

        public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
        {
            // Two nulls count as equal; a null current value with a non-null new value counts as a
            // change, and Equals is only called on a non-null current value.
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
                return false;

            currentValue = newValue;
            return true;
        }
    }
}
