/*
 * Checks that CSMeshTexture builds a one-quad mesh facing -z, and that a texture it loads goes
 * onto its own material instance only. Resources.Loader is pointed at fixed objects for the test,
 * and Dispose reinstalls ResourcesViews so that loader does not reach later tests.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class MeshTests : System.IDisposable
{
    public MeshTests() { EngineLoop.Reset(); }

    public void Dispose() { ResourcesViews.Install(); }

    [Fact]
    public void TextureQuadFacesTheCameraAndTakesItsTextureOnItsOwnMaterial()
    {
        var shared = new Material { name = "Sea" };
        var tex = new Texture { name = "wave" };
        // Any other path yields null.
        Resources.Loader = (path, type) => path == "Mat/Sea" ? shared : path == "Tex/Wave" ? (Object)tex : null;
        var quad = new GameObject("Quad").AddComponent<CSMeshTexture>();
        var other = new GameObject("Quad2").AddComponent<CSMeshTexture>();

        quad.Initialize();
        Mesh mesh = quad.GetComponent<MeshFilter>().mesh;
        Assert.Equal(6, mesh.triangles.Length);
        Assert.All(mesh.normals, n => Assert.Equal(new Vector3(0f, 0f, -1f), n));

        quad.OnCreateMaterial("Mat/Sea");
        other.OnCreateMaterial("Mat/Sea");
        quad.OnCreateTexture("Tex/Wave");
        // Both quads load the same material, yet the texture lands only on quad's material;
        // other's material and the loaded asset keep a null mainTexture.
        Assert.Same(tex, quad.GetComponent<MeshRenderer>().material.mainTexture);
        Assert.Null(other.GetComponent<MeshRenderer>().material.mainTexture);
        Assert.Null(shared.mainTexture);
    }
}
