using UnityEngine.SceneManagement;

/// <summary>The scenes of the build, under the names the game loads them by ("Title" first).</summary>
public static class Scenes
{
	public static void Register()
	{
		SceneManager.Register("Title", TitleBuilder.Build);
		SceneManager.Register("Loading", LoadingBuilder.Build);
		SceneManager.Register("Opening", OpeningBuilder.Build);
		SceneManager.Register("NameMaking", NameMakingBuilder.Build);
		SceneManager.Register("LoginBonus", LoginBonusBuilder.Build);
		SceneManager.Register("GameMain", GameMainBuilder.Build);
		SceneManager.Register("DebugScene", DebugSceneBuilder.Build);
	}
}
