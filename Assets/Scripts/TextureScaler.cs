using UnityEngine;

[System.Serializable]
public class TextureScaler : MonoBehaviour {
    public TextureScaler() {
    }
    /// <summary>
    /// Tiling equals half the local scale, e.g. scale 4 by 2 gives tiling 2 by 1.
    /// </summary>
    public virtual void scaleMaterial() {
        float s1 = transform.localScale.x / 2;
        // mainTextureScale is a Vector2 struct, so it is copied, edited and assigned back;
        // changing .x on the property directly would not compile.
        Vector2 vect2 = GetComponent<Renderer>().material.mainTextureScale;
        vect2.x = s1;
        GetComponent<Renderer>().material.mainTextureScale = vect2;
        float s2 = transform.localScale.y / 2;
        Vector2 vect3 = GetComponent<Renderer>().material.mainTextureScale;
        vect3.y = s2;
        GetComponent<Renderer>().material.mainTextureScale = vect3;
    }
    public virtual void Main() => scaleMaterial();
}
