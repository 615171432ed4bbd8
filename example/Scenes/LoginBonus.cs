using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "LoginBonus": LoginBonusScene on "Canvas", and the LoginBonus prefab placed in the scene (it moves itself under "Canvas"):
/// the calendar of ten days, the receptionist walking to today's cell, the panels of today's and tomorrow's bonus.
/// </summary>
public static class LoginBonusBuilder
{
	const int DAYS = 10;

	public static void Build()
	{
		global::Build.Ui(null, "Canvas", typeof(LoginBonusScene));

		GameObject go = global::Build.Ui(null, "LoginBonus", typeof(LoginBonus));
		LoginBonus bonus = go.GetComponent<LoginBonus>();
		bonus.logboData = global::Build.Data<LoginBonusData>();
		global::Build.Button(go.transform, "LoginBonusButton", bonus.OnClickLoginBonusButton);

		GameObject calendar = global::Build.Ui(go.transform, "Calendar");
		bonus.loginBonus = new GameObject[DAYS];
		for (int i = 0; i < DAYS; i++) bonus.loginBonus[i] = Cell(calendar.transform, i);

		bonus.charaObj = global::Build.Ui(go.transform, "LoginBonusChara", typeof(LoginBonusChara));
		bonus.charaObj.GetComponent<LoginBonusChara>().charaImg = global::Build.Image(bonus.charaObj.transform, "charaImg");
		global::Build.Ui(bonus.charaObj.transform, "Kirakira", typeof(ParticleSystem));

		bonus.panelBase = global::Build.Ui(go.transform, "PanelBase").transform;
		bonus.panelPref = Panel();
		bonus.taptonext = global::Build.Image(go.transform, "TapToNext");
		bonus.taptonext.enabled = false;
	}

	/// <summary>A day's cell: the bonus icon (its Animator plays "Get" with the sound, and "Jump") and the text under it.</summary>
	static GameObject Cell(Transform parent, int day)
	{
		GameObject cell = global::Build.Ui(parent, "LoginBonus" + day);
		GameObject item = global::Build.Ui(cell.transform, "itemImg", typeof(Image), typeof(Animator), typeof(BonusImage));
		AnimationClip get = new AnimationClip { name = "Get" };
		get.AddEvent(new AnimationEvent { functionName = "PlaySE", time = 0.2f });
		get.length = 1f;
		item.GetComponent<Animator>().clips.Add(get);
		global::Build.Text(cell.transform, "Text");
		return cell;
	}

	/// <summary>The panel telling today's (or tomorrow's) bonus.</summary>
	static GameObject Panel()
	{
		GameObject prefab = global::Build.Prefab("LoginBonusPanel");
		global::Build.Image(prefab.transform, "getImg");
		global::Build.Text(prefab.transform, "getTxt");
		return prefab;
	}
}
