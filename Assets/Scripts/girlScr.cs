using UnityEngine;

/// <summary>
/// The girl, who is placed and walks as the boy does.
/// </summary>
public class girlScr : PlayerScr {
    public new static girlScr instance;

    void Awake(){
        instance = this;
        tr = transform;
        rb = GetComponent<Rigidbody2D>();
    }

    public void lookOnLeft(){
        Vector3 s = tr.localScale;
        s.x = -System.Math.Abs(s.x);
        tr.localScale = s;
    }
}
