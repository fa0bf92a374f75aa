/*
 * Lets instances be tested as a bool, which is true exactly when the reference is not null.
 */
using System;

public class Nullable
{
    public static implicit operator bool(Nullable o)
    {
        return (o != null);
    }
}
