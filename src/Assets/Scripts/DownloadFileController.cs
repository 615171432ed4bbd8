/*
 * Loads images already saved on the device and applies them to UI Image components as sprites.
 * SetSprite appends .png and starts a coroutine on this component. That coroutine checks for the
 * file under persistentDataPath, reads it through WWW from Constant.WITTE_FILE_PATH plus the name,
 * and builds a sprite from the texture; a missing file leaves the Image unchanged. A static
 * Instance property finds the component in the scene and caches it.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;

public class DownloadFileController : MonoBehaviour {

    protected static DownloadFileController instance;
    /// シングルトンのインスタンス
    public static DownloadFileController Instance {
        get {
            // Unity's bool check also treats a destroyed instance as missing, so the lookup runs
            // again.
            if (!instance) {
                instance = (DownloadFileController)FindObjectOfType(typeof(DownloadFileController));

                if (!instance) {
                    Debug.LogError("DownloadFileController Instance Error");
                    return null;
                }
            }
            return instance;
        }
    }

    private Sprite file;

    #region 画像ダウンロード処理
    /// <summary>
    /// Spriteをセットする
    /// </summary>
    /// <param name="img">
    /// Image
    /// </param>   
    /// <param name="fileName">
    /// ファイル名
    /// </param>   
    public void SetSprite(Image img, string fileName) {
        StartCoroutine(CreateDownloadFile(img, fileName + ".png"));
    }

    /// <summary>
    /// 既にDLしている画像を取得
    /// </summary>
    /// <param name="img">
    /// 画像をセットするImage
    /// </param>
    private IEnumerator CreateDownloadFile(Image img, string fileName) {
        yield return StartCoroutine(CreateDownloadFileProc(img, fileName));
    }

    /// <summary>
    /// 既にDLしている画像を取得
    /// </summary>
    /// <param name="img">
    /// 画像をセットするImage
    /// </param>
    public IEnumerator CreateDownloadFileProc(Image img, string fileName) {
        string path = Constant.WITTE_FILE_PATH;
        if (File.Exists(Application.persistentDataPath + "/" + fileName)) {

            WWW www = new WWW(path + fileName);
            // Polls once per frame until the load finishes.
            while(!www.isDone) {
                yield return null;
            }
            Texture2D tex2D = www.textureNonReadable;
            // The sprite covers the whole texture and uses a bottom-left pivot.
            img.sprite = Sprite.Create(tex2D, new Rect(0, 0, tex2D.width, tex2D.height), Vector2.zero);
            www.Dispose();
        }
    }
    #endregion
}
