using UnityEngine;

/// <summary>
/// The boy.
/// </summary>
public class PlayerScr : MonoBehaviour {
    public static PlayerScr instance;
    public Transform tr;
    public Rigidbody2D rb;

    void Awake(){
        instance = this;
        tr = transform;
        rb = GetComponent<Rigidbody2D>();
    }

    public void Set(float x, float y){
        tr.position = new Vector3(x, y, tr.position.z);
    }

    /// <summary>
    /// Walks left (-1) or right (1).
    /// </summary>
    public void go(float dir){
        rb.velocity = new Vector2(dir * 4f, rb.velocity.y);
    }

    public void goStop(){
        rb.velocity = new Vector2(0f, rb.velocity.y);
    }

    /// <summary>
    /// The key is a loose object that he pushes along, so he has it while it lies within his reach.
    /// </summary>
    public bool isKey(){
        return superKeyScr.instance.gameObject.activeSelf && MyConst.dist(tr.position, superKeyScr.instance.tr.position) < 2f;
    }

    public void removeKey(){
        superKeyScr.instance.gameObject.SetActive(false);
    }
}
