// Stand-in for the Unity engine (it can't run here): math and value types.
using System;
using System.Globalization;

namespace UnityEngine;

public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 zero => new Vector2(0, 0);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);

    // Both conversions live here, as in Unity, so no call is ambiguous; z is dropped or zero.
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

    // Equal when every component differs by less than 1e-5 (float noise is not a difference).
    public static bool operator ==(Vector2 a, Vector2 b) => Fmt.Near(a.x, b.x) && Fmt.Near(a.y, b.y);
    public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
    /// <summary>
    /// Equals uses the tolerant == above, unlike Unity, whose Equals compares components exactly.
    /// Unity's == also tests the length of the difference against 1e-5, not each component.
    /// </summary>
    public override bool Equals(object obj) => obj is Vector2 v && this == v;
    public override int GetHashCode() => HashCode.Combine(x, y);

    public override string ToString() => "(" + Fmt.N(x) + ", " + Fmt.N(y) + ")";
}

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public Vector3(float x, float y) : this(x, y, 0)
    {
    }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    /// <summary>
    /// Only vector * float is declared; Unity's float * Vector3 and unary minus do not compile
    /// against this stub.
    /// </summary>
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

    // Same 1e-5 tolerance per component as Vector2.
    public static bool operator ==(Vector3 a, Vector3 b) => Fmt.Near(a.x, b.x) && Fmt.Near(a.y, b.y) && Fmt.Near(a.z, b.z);
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    public override bool Equals(object obj) => obj is Vector3 v && this == v;
    public override int GetHashCode() => HashCode.Combine(x, y, z);

    public override string ToString() => "(" + Fmt.N(x) + ", " + Fmt.N(y) + ", " + Fmt.N(z) + ")";
}

/// <summary>
/// Keeps only w, unlike Unity's x, y, z, w, so identity is the one rotation it can hold.
/// </summary>
public struct Quaternion
{
    public float w;

    public static Quaternion identity => new Quaternion { w = 1 };
}

public struct Color
{
    public float r;
    public float g;
    public float b;
    public float a;

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public Color(float r, float g, float b) : this(r, g, b, 1)
    {
    }

    public static Color white => new Color(1, 1, 1, 1);

    public override string ToString() => "RGBA(" + Fmt.N(r) + ", " + Fmt.N(g) + ", " + Fmt.N(b) + ", " + Fmt.N(a) + ")";
}

public static class Mathf
{
    public static float Max(float a, float b) => a > b ? a : b;
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
    public static float Clamp01(float value) => Clamp(value, 0f, 1f);
    public static int FloorToInt(float f) => (int)Math.Floor(f);

    // t is clamped to 0..1, as Unity's Lerp does.
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
}

// Number helpers for the ToString of the stand-in types.
internal static class Fmt
{
    public static string N(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);
    public static bool Near(float a, float b) => Math.Abs(a - b) < 1e-5f;
}
