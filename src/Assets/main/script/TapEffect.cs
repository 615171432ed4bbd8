/*
 * Reparents the effect under "mobSet", keeping its local layout, and destroys it after time
 * seconds.
 */
using UnityEngine;

public class TapEffect : MonoBehaviour
{
    public float    time;
    
    void Awake()
    {
        this.transform.SetParent( GameObject.Find( "mobSet" ).transform, false );

        this.Invoke( "DestroyEffect", this.time );
    }

    //削除
    void DestroyEffect()
    {
        Destroy( this.gameObject );
    }

}
