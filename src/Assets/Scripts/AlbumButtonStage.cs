/*
 * Plays the select sound, parses the number from the button name ("btnDaughter_3" gives 3) and
 * sends it to the grandparent's SelectStageButton.
 */
using UnityEngine;
using UnityEngine.UI;

/* アルバムステージボタンスクリプト */
public class AlbumButtonStage : MonoBehaviour
{
    //キャラ1を選択
    public void SelectThisButton()
    {
        SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.SELECT, 0.7f );
        int num = int.Parse(name.Replace("btnDaughter_", string.Empty));
        transform.parent.parent.SendMessage("SelectStageButton", num);
    }
}
