/*
 * Runs the tutorial demo from animation events. The OnAnimation* methods switch a small state
 * machine. Update then moves the player right or left within a time limit, spawns and pushes one
 * enemy, or idles. timer accumulates deltaTime across phases, and beforeMoveTimer holds the
 * current phase's limit. Each later event subtracts the previous limit from timer, so any time
 * past that limit carries into the next phase. The final looping phase enables and animates the
 * play button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewTutorial : SingletonBehaviour < ViewTutorial >
{
	// アニメーター
	[SerializeField]
	public Animator animator ;

	// エネミー生成
	[SerializeField]
	public GameObject enemyParentObj ;
	
	// TapToStart用のPlayボタン
	[SerializeField]
	public Button playButton ;

	/// <summary>
	/// Speed passed to PlayerManager.MovePlayer on every moving frame.
	/// </summary>
	private float playerMoveSpeed = 30.0f ;	// プレイヤー移動速度

	
	private bool isStartMovePlayer = false ;
	
	private float timer ;
	
	private float beforeMoveTimer ;
	
	
	
	/// <summary>
	/// Idles until StartMovePlayer or an animation event changes the state.
	/// </summary>
	private State state = State.Wait ;
	
	private enum State
	{
		Wait ,
		MoveRight ,		// 右に移動
		MoveLeft ,		// 左に移動
		EnemyPush ,		// 移動を停止させて敵を生成
		Attack ,		// 攻撃
		MoveRightLoop ,	// 右に移動(ループ状態)
	}

	void Start()
	{
		// 地面を少しだけ下にずらす
		SingletonBehaviour<GroundManager>.Instance.groundDownMovePosition = 15.0f ;


		// チュートリアルモードでキャラ演出を開始させる
		MainGameManager.Instance.SetCharacterTutorial() ;

		Dortefen.Analytics.SimpleGoogleAnalytics.Instance.TrackScreenview( "Tutorial" ) ;
	}

	// プレイヤーを移動させる
	public void StartMovePlayer()
	{
		state = State.MoveRight ;
	}

	void Update()
	{
		switch( state )
		{
			// 右に移動させて立ち止まらせる
			case State.MoveRight:
			{
				// The right move lasts about one second.
				beforeMoveTimer = 1.0f ;

				// Movement continues while timer is at most the limit; with timer 0.9 and a 0.2
				// frame it moves once more to 1.1, then stops.
				if( timer <= beforeMoveTimer )
				{
					timer += Time.deltaTime ;
				
					// プレイヤーの移動
					SingletonBehaviour<PlayerManager>.Instance.MovePlayer( true , playerMoveSpeed ) ;
				}
				
			} break ;
			
			// 左に移動させて立ち止まらせる
			case State.MoveLeft:
			{
				// The left move has a two-second limit.
				beforeMoveTimer = 2.0f ;

				if( timer <= beforeMoveTimer )
				{
					timer += Time.deltaTime ;
				
					// プレイヤーの移動
					SingletonBehaviour<PlayerManager>.Instance.MovePlayer( false , playerMoveSpeed ) ;
				}
				
			} break ;
			
			// エネミーを生成
			case State.EnemyPush:
			{
				// EnemyPush lasts a single frame, then the state goes to Attack, which does
				// nothing here.
				CreateEnemy() ;
				state = State.Attack ;
				
			} break ;

			// 攻撃
			case State.Attack:
			{
				// 直接プレイヤーから持ってきているので、ここでは無にしておく
				
			} break ;

			// 右に移動(ループ状態)
			case State.MoveRightLoop:
			{
				// The looping right move also uses a two-second limit.
				beforeMoveTimer = 2.0f ;

				if( timer <= beforeMoveTimer )
				{
					timer += Time.deltaTime ;
				
					// プレイヤーの移動
					SingletonBehaviour<PlayerManager>.Instance.MovePlayer( true , playerMoveSpeed ) ;
				}
				
			} break ;
			
			case State.Wait:
			{
				
			} break ;
			
		}
	}


	// SE再生
	public void OnAnimationUiDrop()
	{
		Dortefen.PageFlow.SoundManager.Instance.PlaySE( "se_downer" ) ;
	}
	
	// SE再生
	public void OnAnimationPlaySeHowToPlay()
	{
		Dortefen.PageFlow.SoundManager.Instance.PlaySE( "se_bound" ) ;
	}

	// 移動:右
	public void OnAnimationMoveRight()
	{
		// Starts the first phase from zero and shows the guide object.
		timer = 0.0f ;
		state = State.MoveRight ;
		MainGameManager.Instance.niceGuideObj.SetActive( true ) ;
	}

	// 移動:左
	public void OnAnimationMoveLeft()
	{
		// Subtracts the right-move limit, which Update last set to 1; timer 1.05 becomes 0.05 for
		// the two-second left move.
		timer -= beforeMoveTimer ;
		state = State.MoveLeft ;
	}
	
	// 敵を突き飛ばす
	public void OnAnimationEnemyPush()
	{
		state = State.EnemyPush ;
	}
	
	public void OnAnimationMoveRightLoop()
	{
		// Subtracts the left-move limit of 2, carrying the overshoot into the looping right move.
		timer -= beforeMoveTimer ;
		state = State.MoveRightLoop ;
		playButton.interactable = true ;
		playButton.GetComponent<uTools.uTweener>().enabled = true ;
		
	}

	// 地面を下げる
	public void OnAnimationGroundDown()
	{
		SingletonBehaviour<GroundManager>.Instance.GroundDownTutorial() ;
	}
	
	/// エネミー生成
	/// 疑似処理
	public void CreateEnemy()
	{
		// No push is applied when the enemy manager returns null.
		GameObject enemyObj = SingletonBehaviour<EnemyManager>.Instance.CreateEnemyObj( 1 , enemyParentObj , 0.1f ) ;
		if( enemyObj != null )
		{
			PushEnemyObj( enemyObj , MainGameManager.Instance.enemyMoveForce ) ;
		}
	}
	
	// エネミーをプレイヤーの位置から押し出します
	private void PushEnemyObj( GameObject enemyObj , float enemyPushForce )
	{
		float distance = -190.0f ;
		Vector3 pos = enemyObj.transform.localPosition ;
		// The enemy is placed at a fixed local x of -190.
		pos.x = distance ;
		enemyObj.transform.localPosition = pos ;
		
		Vector3 angle = enemyObj.transform.eulerAngles ;
		// Random.Range with ints excludes the upper bound, so this is 0 or 1 and picks a side.
		float random = Random.Range( 0 , 2 ) ;
		angle.z = 90.0f ;
		// Side 0 rotates the enemy to -90 degrees and side 1 to +90.
		angle.z = random == 0 ?	-angle.z : angle.z ;
		enemyObj.transform.eulerAngles = angle ;
		
		float rotationZ = Random.Range( 45 , 90 ) ;
		// The torque is 45 to 89, positive for side 0 and negative for side 1, so the enemy spins
		// opposite to its starting tilt.
		rotationZ = random == 0 ? rotationZ : -rotationZ ;
		enemyObj.GetComponent<Rigidbody>().AddTorque( 0 , 0 , rotationZ , ForceMode.Force ) ;
		enemyObj.GetComponent<Rigidbody>().useGravity = true ;
		// Gravity is switched on and a downward force of enemyMoveForce is added.
		enemyObj.GetComponent<Rigidbody>().AddForce( Vector3.down * enemyPushForce , ForceMode.Force ) ;
		
	}
}
