/*
 * Plays a timed rank-up sequence for a job. StartAnimation clears what a previous run left behind,
 * then shows the job icon, the stars already earned and the message. It then starts a coroutine
 * that brings in one extra star, flashes the screen, reveals the text and spins a light. iTween
 * drives the tweens and calls FlashFilter, FlashAnimationFade and AnimationTextMask by name on
 * this object. The close handler does nothing until the coroutine sets endFlg, about 4.2 seconds
 * after the start (1 + 0.5 + 0.9 + 0.5 + 0.3 + 1).
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RankUpSet : MonoBehaviour {

	public GameObject lightEffect ;
	public Image iconImage;
	public GameObject starPref;
	public GameObject starRankUpAnimePref;
	public Image flashImage ;
	public GameObject textMaskObj ;
	public Text rankupText ;
	public Transform starPlace ;

	private static string RANKUP_TEXT_1 = "「" ;
	private static string RANKUP_TEXT_2 = "」\r\nランクアップ！！" ;

	/// <summary>
	/// Set only at the end of RankUpAnimation and not cleared here; it gates OnClickClose.
	/// </summary>
	private bool endFlg ;


	/// <summary>
	/// Returns the panel to its state before the animation. It removes every star under starPlace
	/// and shrinks the light to a tenth, so its later ScaleTo grows it to full size. It also
	/// collapses the text mask to zero, so the message starts hidden.
	/// </summary>
	private void ResetSet()
	{
		foreach( Transform t in starPlace.transform )
		{
			Destroy( t.gameObject ) ;
		}

		lightEffect.transform.localScale = new Vector2( 0.1f , 0.1f ) ; 
		textMaskObj.GetComponent<RectTransform>().sizeDelta = new Vector2( 0 , 0 ) ;

	}

	public void StartAnimation( ScheduleResultManager.RankUpData data )
	{
		// reset
		ResetSet() ;

		// iconの画像設定
		var sp = Resources.Load<Sprite>( Constant.ICON_SCHEDULE_JOB_DIR + data.icon ) ;
		iconImage.sprite = sp ;

		// starPrefを設置位置まで移動（ 2回目の設定とかどうするか？？ ）
		for( int i = 0 ; i < data.nowRank ; i ++ )
		{
			// Creates one star per current rank, so a nowRank of 0 adds none; the extra star is
			// added later, in the coroutine.
			var star = Instantiate( starPref ) as GameObject ;

			star.transform.SetParent( starPlace , false ) ;

			// splace以下で表示(nowRankの数分）
		}

		// テキストfade（周囲を調整と星の追加）
		rankupText.text = RANKUP_TEXT_1 + data.JobName + RANKUP_TEXT_2 ;

		// rankup stage coroutine
		StartCoroutine( RankUpAnimation() ) ;


	}


	private IEnumerator RankUpAnimation()
	{

		// すぐ走るとなんかいや
		yield return new WaitForSeconds( 1.0f ) ;

		// 星をrankUpIcon部分まで移動してから、photoTimingにしてstarPlaceに移動（ここだけ卑怯？）
		var addStar = Instantiate( starRankUpAnimePref ) as GameObject ;

		// The new star starts under the object named rankUpIcon at ten times its size, shrinks to
		// 1 there, and only later moves to starPlace.
		addStar.transform.SetParent( GameObject.Find( "rankUpIcon" ).transform , false ) ;

		addStar.transform.localScale = new Vector2( 10.0f , 10.0f ) ;

		addStar.GetComponent<Animator>().SetTrigger("FadeIn") ;

		yield return new WaitForSeconds( 0.5f ) ;

		// 星アニメ（サイズ 1.0f 0.5f で残りの部分をアニメさせる）
		Hashtable starSizeAnimHash = new Hashtable() ;
		starSizeAnimHash.Add( "x" , 1.0f ) ;
		starSizeAnimHash.Add( "y" , 1.0f ) ;
		starSizeAnimHash.Add( "time" , 1.0f ) ;
		starSizeAnimHash.Add( "easetype" , iTween.EaseType.easeInQuint ) ;

		iTween.ScaleTo( addStar , starSizeAnimHash ) ;


		// Waiting 0.9 s starts the flash 0.1 s before the 1 s shrink ends.
		yield return new WaitForSeconds( 0.9f ) ;

		// 星を移動する（残りの部分）

		// フラッシュ アニメ 2fadeInout (明暗elseストレスなく動き続ける？）
		// fadeIn + out	(0.5f)
		Hashtable flashHash = new Hashtable() ;
		flashHash.Add( "from" , 0f ) ;
		flashHash.Add( "to" , 1f ) ;
		flashHash.Add( "time" , 0.5f ) ;
		flashHash.Add( "onupdate" , "FlashFilter" ) ;
		flashHash.Add( "oncompletetarget" , this.gameObject ) ;
		// When the fade-in ends, FlashAnimationFade runs a matching 0.5 s fade-out, so the whole
		// flash lasts 1 s.
		flashHash.Add( "oncomplete" , "FlashAnimationFade" ) ;

		iTween.ValueTo( this.gameObject , flashHash ) ;

		//　星の移動直前にここに移動
		yield return new WaitForSeconds( 0.5f ) ;
		// This 0.5 s wait equals the flash fade-in, so the star joins the row just as the flash is
		// fully opaque; false keeps its local position and scale rather than its world placement.
		addStar.transform.SetParent( starPlace , false ) ;

		yield return new WaitForSeconds( 0.3f ) ;

		// テキストマスクからの表示 ( メッセージテキストアニメ（テキストが動いた後 0.8f 秒表示）
		Hashtable textMaskHash = new Hashtable() ;
		textMaskHash.Add( "from" , 0f ) ;
		textMaskHash.Add( "to" , 300f ) ;
		textMaskHash.Add( "time" , 1.0f ) ;
		textMaskHash.Add( "easetype" , iTween.EaseType.easeInQuint ) ;
		textMaskHash.Add( "onupdate" , "AnimationTextMask" ) ;

		iTween.ValueTo( this.gameObject , textMaskHash ) ;

		Hashtable lightSizeHash = new Hashtable() ;
		lightSizeHash.Add( "x" , 1f ) ;
		lightSizeHash.Add( "y" , 1f ) ;
		lightSizeHash.Add( "time" , 0.5f ) ;
		lightSizeHash.Add( "easetype" , iTween.EaseType.easeInQuint ) ;

		iTween.ScaleTo( lightEffect , lightSizeHash ) ;

		Hashtable hash = new Hashtable() ;
		hash.Add( "z" , -360f ) ;
		hash.Add( "islocal" , true   ) ;
		hash.Add( "speed" , 7f ) ;
		hash.Add( "easetype" , iTween.EaseType.linear ) ;
		hash.Add( "looptype" , iTween.LoopType.loop ) ;

		// Loops without end, turning the light a full turn around its local z axis again and
		// again.
		iTween.RotateAdd( lightEffect , hash ) ;

		yield return new WaitForSeconds( 1.0f ) ;
	
		endFlg = true ;
	}


	/// <summary>
	/// テキストのアニメアニメション
	/// </summary>
	/// <param name="value">Value.</param>
	private void AnimationTextMask( float value )
	{
		// Receives each tweened value from 0 to 300 and uses it as both the width and the height
		// of the mask, widening the visible part of the message.
		textMaskObj.GetComponent<RectTransform>().sizeDelta = new Vector2( value , value ) ;
	}


	/// <summary>
	/// Called by iTween after the fade-in; tweens alpha back from 1 to 0 through FlashFilter.
	/// </summary>
	private void FlashAnimationFade()
	{
		Hashtable flashHash = new Hashtable() ;
		flashHash.Add( "to" , 0f ) ;
		flashHash.Add( "from" , 1f ) ;
		flashHash.Add( "time" , 0.5f ) ;
		flashHash.Add( "onupdate" , "FlashFilter" ) ;

		iTween.ValueTo( this.gameObject , flashHash ) ;
	}

	private void FlashFilter( float value )
	{
		// Keeps the flash white and changes only its alpha.
		flashImage.color = new Color( 1f , 1f , 1f , value ) ;
	}


	// Update is called once per frame
	void Update () {
	
	}


	public void OnClickClose()
	{
		// Clicks before the sequence finishes are ignored.
		if( endFlg )
		{
			// ScheduleResult
			var sr = GameObject.Find( "ScheduleResult" ).GetComponent<ScheduleResultManager>() ;
			sr.OnClickRankUpFilter() ;
		}
	}

}
