/*
 * Damage number that attaches to the "boss" object at a random local offset inside a fixed box,
 * shows the value with thousands separators and destroys itself after 0.7 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageText : MonoBehaviour {

    public Text dmgtext;
    
    void Start () {
        // BossManager calls InitDamageText right after Instantiate, before this Start runs, so the
        // text is set before it is placed.
        transform.SetParent(GameObject.Find("boss").transform, false);

        Vector2 minStartPosi = new Vector2(-54.4f, -44.3f);
        Vector2 maxStartPosi = new Vector2(51f, 4f);

        float posix = Random.Range(minStartPosi.x, maxStartPosi.x);
        float posiy = Random.Range(minStartPosi.y, maxStartPosi.y);

        transform.localPosition = new Vector2(posix, posiy);
    }

    public void InitDamageText(int dmg)
    {
        dmgtext.text = dmg.ToString("n0");
        Invoke("DestroyText", 0.7f);
    }

    private void DestroyText()
    {
        Destroy(gameObject);
    }
}
