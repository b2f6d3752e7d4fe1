using UnityEngine;

public class TextureScaler : MonoBehaviour {
    public virtual void scaleMaterial() {
        Vector2 tiling = GetComponent<Renderer>().material.mainTextureScale;
        // Tiling is half the local scale, so each texture repeat spans two scale units; for
        // example, localScale.x of 6 gives an x tiling of 3.
        tiling.x = transform.localScale.x / 2;
        GetComponent<Renderer>().material.mainTextureScale = tiling;
        tiling = GetComponent<Renderer>().material.mainTextureScale;
        // The y axis follows the same rule, applied after x has been written back.
        tiling.y = transform.localScale.y / 2;
        GetComponent<Renderer>().material.mainTextureScale = tiling;
    }
    public virtual void Main() => scaleMaterial();
}
