/*
 * Places the warning under the AdventureProc-tagged object, keeping its local layout, and destroys
 * it three seconds after Start.
 */
using UnityEngine;
using UnityEngine.UI;

/* 危険アニメーションスクリプト */
public class Warning : MonoBehaviour
{
    public Image warningImage;

    void Start()
    {
        transform.SetParent( GameObject.FindGameObjectWithTag( "AdventureProc" ).transform, false );
        Invoke( "DestroyWarning", 3.0f );
    }

    void DestroyWarning()
    {
        Destroy( this.gameObject );
    }

    // Update is called once per frame
    void Update()
    {
    }
}
