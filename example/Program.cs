// Does the engine's part for one small scene: a SurfaceGlow on a boulder and three pebbles, enabled, three frames, disabled.
using System;
using UnityEngine;
using WildGlow;

static SphereCollider Rock(float x, float radius)
{
    SphereCollider rock = new GameObject("rock").AddComponent<SphereCollider>(); rock.transform.position = new Vector3(x, 0, 0); rock.radius = radius; return rock;
}
SurfaceGlow glow = new GameObject("glow").AddComponent<SurfaceGlow>();
glow.Style = new Style { Color = new Color(.2f, .5f, .9f, 1), Accent = new Color(.6f, 1, .9f, 1) };
glow.Surfaces = new Collider[] { Rock(0, 2), Rock(3, .2f), Rock(-3, .4f), Rock(6, .1f) };
glow.SendMessage("OnEnable");
Mesh mesh = glow.transform.GetChild(0).GetComponent<MeshFilter>().sharedMesh;
for (int frame = 1; frame <= 3; frame++, Time.time += .5f)
{
    glow.SendMessage("LateUpdate");
    Console.WriteLine($"frame {frame}: {mesh.vertices.Length} vertices, {mesh.triangles.Length / 3} triangles, first colour {mesh.colors[0]}");
}
glow.SendMessage("OnDisable");
Console.WriteLine($"mesh destroyed: {!mesh}");
