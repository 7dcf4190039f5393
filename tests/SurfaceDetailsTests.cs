/*
 * Tests SurfaceDetails directly and through SurfaceGlow on the stub engine by counting mesh
 * vertices, following vertex moves and checking colour alpha after Tick. Each mesh is read from
 * the first child of the transform given to SurfaceDetails.
 */
using UnityEngine;
using WildGlow;
using Xunit;

public class SurfaceDetailsTests
{
    static SphereCollider Rock(float radius)
    {
        SphereCollider rock = new GameObject("rock").AddComponent<SphereCollider>(); rock.radius = radius; rock.transform.position = new Vector3(0, -radius, 0); return rock;
    }
    /// <summary>
    /// Sources sit at x = 0 to count - 1, with no material and a default style.
    /// </summary>
    static (SurfaceDetails, Mesh) Lay(SphereCollider rock, int count)
    {
        SurfaceAnchor[] sources = new SurfaceAnchor[count];
        for (int s = 0; s < count; s++) SurfaceDetails.Project(rock, new Vector3(s, 0, 0), out sources[s]);
        Transform parent = new GameObject("parent").transform;
        return (new SurfaceDetails(parent, null, default, sources), MeshUnder(parent));
    }
    static Mesh MeshUnder(Transform parent) => parent.GetChild(0).GetComponent<MeshFilter>().sharedMesh;

    [Fact]
    public void LaysVeinsOnWideRocksAndCrystalsAlone()
    {
        // Twelve sources on a radius-50 rock: 72 + 18 = 90 vertices.
        Assert.Equal(6 * 3 * 4 + 2 * 9, Lay(Rock(50), 12).Item2.vertices.Length);
        // On a pebble, source 0 gets a crystal and no vein; sources 1 and 2 miss it and stay default, so 2 lays nothing.
        Assert.Equal(9, Lay(Rock(.05f), 3).Item2.vertices.Length);
    }

    [Fact]
    public void TickFollowsTheRockFadesAndHidesItOnceGone()
    {
        SphereCollider rock = Rock(50); var (details, mesh) = Lay(rock, 12);
        details.Tick(Vector3.zero, 0, 0, 1); Vector3 first = mesh.vertices[0];
        Assert.True(Vector3.Distance(first, new Vector3(0, .012f, 0)) <= .013f); // the first vein's edge, on the rock's top
        rock.transform.position = rock.transform.position - new Vector3(1, 2, 3);
        details.Tick(new Vector3(4, 5, 6), 0, .5f, .8f);
        // The rock moved by (-1, -2, -3) and Tick got (4, 5, 6), so vertex 0 should shift by (-1,
        // -2, -3) - (4, 5, 6) = (-5, -7, -9).
        Assert.True(Vector3.Distance(first - new Vector3(5, 7, 9), mesh.vertices[0]) < 1e-4f);
        // Night .5 and opacity .8 should give every alpha .6.
        Assert.All(mesh.colors, c => Assert.Equal(.8f * .75f, c.a, 5));
        Object.Destroy(rock.gameObject); details.Tick(Vector3.zero, 0, .5f, .8f);
        // Once the rock is destroyed, every vertex collapses to zero and every colour turns clear.
        Assert.All(mesh.vertices, v => Assert.Equal(Vector3.zero, v)); Assert.All(mesh.colors, c => Assert.Equal(Color.clear, c));
    }

    [Fact]
    public void SurfaceGlowLaysTicksAndRemovesTheDetailsAsTheEngineCallsIt()
    {
        SurfaceGlow glow = new GameObject("glow").AddComponent<SurfaceGlow>(); glow.Surfaces = new Collider[] { Rock(50) }; glow.Night = 0; glow.Opacity = .5f;
        glow.SendMessage("OnEnable"); Mesh mesh = MeshUnder(glow.transform); glow.SendMessage("LateUpdate");
        // One source gives 12 + 9 = 21 vertices; with night 0 and opacity .5 each alpha is
        // expected to be .425.
        Assert.Equal(3 * 4 + 9, mesh.vertices.Length); Assert.All(mesh.colors, c => Assert.Equal(.5f * .85f, c.a, 5));
        glow.SendMessage("OnDisable"); Assert.False(mesh);
    }
}
