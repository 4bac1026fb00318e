/*
 * Calls Workman's static geometry and chase helpers directly, with no scene started.
 */
using UnityEngine;
using Xunit;

public class WorkmanTests
{
    [Fact]
    public void Rectangles_that_only_touch_do_not_intersect()
    {
        // An offset of 1.9 on both axes overlaps; an offset of exactly 2 on one axis only touches
        // and counts as no intersection.
        Assert.True(Workman.RectIntersection(0, 0, 1, 1, 1.9f, 1.9f, 1, 1));
        Assert.False(Workman.RectIntersection(0, 0, 1, 1, 2, 0, 1, 1));
        Assert.False(Workman.RectIntersection(0, 0, 1, 1, 0, -2, 1, 1));
        // The diagonal variant applies the same rule to rectangles given by two corner points.
        Assert.True(Workman.RectDiagIntersection(new Vector3(0, 2, 0), new Vector3(2, 0, 0), new Vector3(1.9f, 3, 0), new Vector3(3, 1.9f, 0)));
        Assert.False(Workman.RectDiagIntersection(new Vector3(0, 2, 0), new Vector3(2, 0, 0), new Vector3(2, 3, 0), new Vector3(3, 1, 0)));
        Assert.False(Workman.RectDiagIntersection(new Vector3(0, 2, 0), new Vector3(2, 0, 0), new Vector3(1, 0, 0), new Vector3(3, -1, 0)));
    }

    [Fact]
    public void Aiming_and_bouncing_follow_the_axes()
    {
        Assert.Equal(0f, Workman.Aiming(0, 1), 3);
        // Aiming(0, 1) gives 0 degrees and Aiming(1, 0) gives -90.
        Assert.Equal(-90f, Workman.Aiming(1, 0), 3);
        Vector2 bounced = Workman.BouncingVector2D(new Vector2(1, -1), new Vector2(0, 1));
        Assert.Equal(1f, bounced.x);
        Assert.Equal(1f, bounced.y);
        // The result is the reflection v - 2(v·n)n: (1,0) + 1.2·(-0.6,0.8) = (0.28, 0.96).
        bounced = Workman.BouncingVector2D(new Vector2(1, 0), new Vector2(-0.6f, 0.8f));
        Assert.Equal(0.28f, bounced.x, 3);
        Assert.Equal(0.96f, bounced.y, 3);
    }

    [Fact]
    public void Chases_move_a_part_of_the_way_and_a_missing_prefab_loads_as_null()
    {
        // chaseSmooth moves x and y a tenth of the way (10, 20 becomes 1, 2) and keeps z at 5.
        Vector3 chased = Workman.chaseSmooth(new Vector3(0, 0, 5), new Vector3(10, 20, 0));
        Assert.Equal(new[] { 1f, 2f, 5f }, new[] { chased.x, chased.y, chased.z });
        // chaseSmoothX with a factor of 0.5 goes halfway on x and leaves y at 0.
        chased = Workman.chaseSmoothX(new Vector3(0, 0, 0), new Vector3(10, 20, 0), 0.5f);
        Assert.Equal(new[] { 5f, 0f }, new[] { chased.x, chased.y });
        Assert.Equal(10f * 0.1f * Time.deltaTime, Workman.chaseSmoothFloat(0, 10), 5);
        float value = 0;
        // A factor of 0.25 moves the value a quarter of the way from 0 to 10, landing on 2.5.
        Workman.Chase(ref value, 10, 0.25f, 0);
        Assert.Equal(2.5f, value);

        GameObject prefab = new GameObject("stale");
        // A prefab that can't be found replaces the existing reference with null.
        Workman.loadPrefab(ref prefab, "NoSuchPrefab");
        Assert.True(prefab == null);
    }
}
