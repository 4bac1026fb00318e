/*
 * Stateless static helpers for gameplay math and debugging: approach smoothing, aim angles, 2D
 * reflection, axis-aligned rectangle overlap tests, gizmo rectangles and prefab loading from
 * Resources.
 */
using UnityEngine;

public class Workman
{
    //-----------------------------------------
    // Public methods
    //-----------------------------------------
    public static Vector3 chaseSmooth(Vector3 sourcePos, Vector3 targetPos, float smooth = 0.1f)
    {
        sourcePos.x += (targetPos.x - sourcePos.x) * smooth;
        sourcePos.y += (targetPos.y - sourcePos.y) * smooth;

        return sourcePos;
    }
    
    /// <summary>
    /// Scaled by Time.deltaTime, so the fraction depends on frame time: smooth 0.1 at a 0.02 s
    /// frame closes 0.2% of the gap.
    /// </summary>
    public static float chaseSmoothFloat(float source, float target, float smooth = 0.1f)
    {
        source += (target - source) * smooth * Time.deltaTime;
        return source;
    }

    public static Vector3 chaseSmoothX(Vector3 sourcePos, Vector3 targetPos, float smooth = 0.1f)
    {
        sourcePos.x += (targetPos.x - sourcePos.x) * smooth;

        return sourcePos;
    }

    /// <summary>
    /// Writes the result back through the ref parameter, moving _smooth of the gap each call.
    /// </summary>
    public static void Chase(ref float _valueFrom, float _valueTo, float _smooth, float _tolerance)
    {
        _valueFrom = _valueFrom + (_valueTo - _valueFrom) * _smooth;
    }

    /// <summary>
    /// Atan2(x, y) measures the angle from the +y axis, and negating it gives degrees: (0, 1) gives
    /// 0 and (1, 0) gives -90.
    /// </summary>
    public static float Aiming(float deltaX, float deltaY)
    {
        return -Mathf.Atan2(deltaX, deltaY) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// Reflects with v - 2(v·n)n, which expects a unit normal; (1, -1) off normal (0, 1) has dot -1
    /// and becomes (1, 1).
    /// </summary>
    public static Vector2 BouncingVector2D(Vector2 _vectorOfImpact, Vector2 _normalOfSurface)
    {
        float dot = _vectorOfImpact.x * _normalOfSurface.x + _vectorOfImpact.y * _normalOfSurface.y;
        float x = (_vectorOfImpact.x - 2 * dot * _normalOfSurface.x);
        float y = (_vectorOfImpact.y - 2 * dot * _normalOfSurface.y);
        return new Vector2(x, y);
    }

    /// <summary>
    /// The comparisons are strict, so rectangles that only touch at an edge do not count as
    /// intersecting.
    /// </summary>
    public static bool RectIntersection(float x, float y, float halfWidth, float halfHeight, float x2, float y2, float halfWidth2, float halfHeight2)
    {
        if (x + halfWidth > x2 - halfWidth2 && x - halfWidth < x2 + halfWidth2 && 
            y + halfHeight > y2 - halfHeight2 && y - halfHeight < y2 + halfHeight2)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Assumes y grows upward, so leftTop.y is above rightDown.y, and edge contact does not count.
    /// </summary>
    public static bool RectDiagIntersection(Vector3 leftTop1, Vector3 rightDown1, Vector3 leftTop2, Vector3 rightDown2)
    {
        if (rightDown1.x > leftTop2.x && leftTop1.x < rightDown2.x && leftTop1.y > rightDown2.y && rightDown1.y < leftTop2.y)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Draws in the z = 0 plane through Gizmos, so it only has an effect when called from a gizmo
    /// drawing callback.
    /// </summary>
    public static void DrawRect(float x, float y, float halfWidth, float halfHeight)
    {
        Gizmos.DrawLine(new Vector3(x - halfWidth, y + halfHeight, 0), new Vector3(x + halfWidth, y + halfHeight, 0));
        Gizmos.DrawLine(new Vector3(x - halfWidth, y - halfHeight, 0), new Vector3(x + halfWidth, y - halfHeight, 0));
        Gizmos.DrawLine(new Vector3(x - halfWidth, y - halfHeight, 0), new Vector3(x - halfWidth, y + halfHeight, 0));
        Gizmos.DrawLine(new Vector3(x + halfWidth, y - halfHeight, 0), new Vector3(x + halfWidth, y + halfHeight, 0));
    }

	/// <summary>
	/// Loads from the Prefabs folder under Resources; when the load fails, Variable is left null
	/// and an error prefixed with additionalInfo is logged.
	/// </summary>
	public static void loadPrefab(ref GameObject Variable, string fileName, string additionalInfo = "::")
	{
		Variable = (GameObject)Resources.Load("Prefabs/" + fileName, typeof(GameObject));
		if(Variable == null)
		{
			Debug.LogError(additionalInfo + "Prefab not found: " + fileName);
		}
	}
}
