using UnityEngine;

public static class Utils
{
    /// <summary>
    /// The target's position in root's local space.
    /// </summary>
    public static Vector3 Get2DRectPos(RectTransform root, Transform target)
    {
        return Get2DRectPos(root, target.position);
    }

    /// <summary>
    /// A world position in root's local space.
    /// </summary>
    public static Vector3 Get2DRectPos(RectTransform root, Vector3 world)
    {
        return root.InverseTransformPoint(world);
    }
}
