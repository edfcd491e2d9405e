// Stand-in for the Unity engine: vectors, and rotations handed on to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine;

public record struct Vector2(float x, float y)
{
    public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
}

/// <summary>
/// Equality here is exact, field by field, whereas Unity's == on Vector3 counts vectors within
/// about 1e-5 as equal.
/// </summary>
public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => new();

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

public record struct Quaternion(float x, float y, float z, float w)
{
    private const float Rad2Deg = 180 / MathF.PI;

    public static Quaternion identity => new(0, 0, 0, 1);

    public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.Numeric * b.Numeric);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), q.Numeric);
        return new(r.X, r.Y, r.Z);
    }

    /// <summary>
    /// Only a forward vector is taken; Unity's LookRotation also accepts an up vector.
    /// </summary>
    public static Quaternion LookRotation(Vector3 forward)
    {
        var pitch = -MathF.Asin(forward.y / MathF.Sqrt(forward.x * forward.x + forward.y * forward.y + forward.z * forward.z));
        return Euler(pitch * Rad2Deg, MathF.Atan2(forward.x, forward.z) * Rad2Deg, 0);
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => From(N.Quaternion.Slerp(a.Numeric, b.Numeric, Math.Clamp(t, 0, 1)));

    internal static Quaternion Euler(float x, float y, float z) => From(N.Quaternion.CreateFromYawPitchRoll(y / Rad2Deg, x / Rad2Deg, z / Rad2Deg));

    private N.Quaternion Numeric => new(x, y, z, w);

    private static Quaternion From(N.Quaternion q) => new(q.X, q.Y, q.Z, q.W);
}
