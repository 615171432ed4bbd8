/*
 * Button handler on the login bonus canvas that loads the GameMain scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ログインボーナスシーン（Canvasに付与）
/// </summary>
public class LoginBonusScene : MonoBehaviour {

	// メイン画面へ
	public void MoveToMain()
	{
		SceneManager.LoadScene("GameMain");
	}
}
