/*
 * Forwards a present tap, passing this object to the BirthEvent object's PresentItem handler.
 */
using UnityEngine;

public class PresentProcess : MonoBehaviour 
{
    public PresentProcess()
    {
    }

    public void PresentItem()
    {   
        GameObject.Find("BirthEvent").SendMessage("PresentItem", this.gameObject);
    }
}//@cls end
