/*
 * Builds the Opening scene. An OpeningManager on Canvas gets its story data, its picture field,
 * the text for the story rows and the skip button. Each PhaseN method then makes one prefab with
 * its phase component and hands that component the Images it works on. Phases 3 and 5 also load a
 * sprite from Resources for their component. The manager gets one prefab for each of the five
 * phases.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>"Opening": OpeningManager plays the story rows over the pictures of its five phases; the skip button ends it.</summary>
public static class OpeningBuilder
{
	public static void Build()
	{
		GameObject canvas = global::Build.Ui(null, "Canvas", typeof(OpeningManager));
		OpeningManager opening = canvas.GetComponent<OpeningManager>();
		opening.openingData = global::Build.Data<OpeningData>();
		opening.imgFieldTransform = global::Build.Ui(canvas.transform, "imgField").transform;
		opening.openingText = global::Build.Text(canvas.transform, "openingText");
		// The skip button calls SkipOpening on the same manager that plays the rows.
		global::Build.Button(canvas.transform, "SkipButton", opening.SkipOpening);

		// Each phase field is an array, but here it gets a single prefab.
		opening.imgPhase1Objec = new GameObject[] { Phase1() };
		opening.imgPhase2Objec = new GameObject[] { Phase2() };
		opening.imgPhase3Objec = new GameObject[] { Phase3() };
		opening.imgPhase4Objec = new GameObject[] { Phase4() };
		opening.imgPhase5Objec = new GameObject[] { Phase5() };
	}

	// 紋章
	static GameObject Phase1()
	{
		GameObject prefab = global::Build.Prefab("OpeningPh1", typeof(OpeningPh1Monsyou));
		prefab.GetComponent<OpeningPh1Monsyou>().monsyou = global::Build.Image(prefab.transform, "monsyou");
		return prefab;
	}

	// スクロールする背景
	static GameObject Phase2()
	{
		GameObject prefab = global::Build.Prefab("OpeningPh2", typeof(OpeningPh2Bg));
		prefab.GetComponent<OpeningPh2Bg>().bg = global::Build.Image(prefab.transform, "bg");
		return prefab;
	}

	// 扉が開いて城の中、玉座へ
	static GameObject Phase3()
	{
		GameObject prefab = global::Build.Prefab("OpeningPh3", typeof(OpeningPh3));
		OpeningPh3 ph3 = prefab.GetComponent<OpeningPh3>();
		// Phase 3 keeps these two as GameObjects, not as Image components like the other phases.
		ph3.ph3ImgBg = global::Build.Image(prefab.transform, "ph3ImgBg").gameObject;
		ph3.ph3Img_close = global::Build.Image(prefab.transform, "ph3Img_close").gameObject;
		// Resources.Load returns null when no sprite exists at this path, and that leaves
		// gyokuzaImg unset.
		ph3.gyokuzaImg = Resources.Load<Sprite>("Opening/gyokuza");
		return prefab;
	}

	static GameObject Phase4()
	{
		GameObject prefab = global::Build.Prefab("OpeningPh4", typeof(OpeningPh4));
		prefab.GetComponent<OpeningPh4>().bg = global::Build.Image(prefab.transform, "bg");
		return prefab;
	}

	static GameObject Phase5()
	{
		GameObject prefab = global::Build.Prefab("OpeningPh5", typeof(OpeningPh5));
		OpeningPh5 ph5 = prefab.GetComponent<OpeningPh5>();
		ph5.bg = global::Build.Image(prefab.transform, "bg");
		// ph5bg2 is loaded here, while bg is an Image child of the prefab.
		ph5.ph5bg2 = Resources.Load<Sprite>("Opening/ph5bg2");
		return prefab;
	}
}
