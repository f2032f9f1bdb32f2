/*
 * Keeps one persistent object that sets up the shared managers, loads saved data and runs the
 * play-state machine. Awake fills the static references, seeds Random before generating friend
 * codes, loads PlayerData and subscribes to scene loads. Each loaded scene that contains a Level
 * refills hp, resets the timer, loads the level's replay record and starts the countdown UI with
 * the state Null. Update then moves to Game once the countdown object hides, and only counts
 * GameTime in Game. Pause and Resume keep the prior state in mLastState and stop or restart scaled
 * time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
	public enum EGameState { Null, ManinMenu, Game, Pause }

	public const int FRIEND_CODE_SEED = 20170901;

	#region statics
	public static GameManager Instance;
	public static GUIManager GUIMgr;
	public static EventManager EventMgr;
	public static ReplayManager ReplayMgr;

	/// <summary>
	/// Dereferences Instance, so reading it before any Awake has run throws a
	/// NullReferenceException.
	/// </summary>
	public static NGEffectCache EffectMgr {
		get { return Instance.EffectCache; }
	}
	#endregion

	#region variables
	public NGEffectCache EffectCache;

	[HideInInspector]
	public PlayerData PData;
	[HideInInspector]
	public GameConfig Config;
	[HideInInspector]
	public FriendCode FCode;
	[HideInInspector]
	public float GameTime;
	[HideInInspector]
	public Level CurLevel;
	[HideInInspector]
	public PlayerEntity Player;
	[HideInInspector]
	public CatEntity Cat;
	[HideInInspector]
	public bool CanHeal;
	[HideInInspector]
	public bool IsLoading;
	[HideInInspector]
	public EGameState mState = EGameState.Null;

	/// <summary>
	/// Written only when Pause is entered from another state, so a second Pause call keeps the
	/// state that Resume restores.
	/// </summary>
	protected EGameState mLastState = EGameState.Null;
	protected bool mIsCounting;
	#endregion

	#region unity functions
	void Awake() {
		Instance = this;
		DontDestroyOnLoad( gameObject );

		GUIMgr = FindObjectOfType< GUIManager >();
		EventMgr = new EventManager();
		ReplayMgr = new ReplayManager();
		Config = GetComponent< GameConfig >();

		// every install holds the same list of codes
		FCode = GetComponent< FriendCode >();
		// Random is global, so this also fixes the sequence that later Random calls see until
		// something reseeds it.
		Random.seed = FRIEND_CODE_SEED;
		FCode.GenerateCodes();

		PData = PlayerData.Load( FCode );

		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	void Start() {
		AudioController.SetGlobalVolume( PData.SoundOn ? 1 : 0 );
		ChangeToState( EGameState.ManinMenu );
	}

	void Update() {
		EventMgr.Update();

		// the countdown is over: the game begins
		if( mIsCounting && !GUIMgr.GUIGo.gameObject.activeSelf ) {
			mIsCounting = false;
			mState = EGameState.Game;
		}

		if( mState == EGameState.Game ) {
			GameTime += Time.deltaTime;
		}

		// A one-shot request: one hp is added to both PlayerData and the hp GUI, then the flag
		// clears.
		if( CanHeal ) {
			PData.AddHp();
			GUIMgr.GUIHpMgr.AddHp();
			CanHeal = false;
		}
	}
	#endregion

	#region interface functions
	public void Pause() {
		if( mState != EGameState.Pause ) {
			mLastState = mState;
		}
		mState = EGameState.Pause;
		Time.timeScale = 0f;
	}

	public void Resume() {
		if( mState == EGameState.Pause ) {
			mState = mLastState;
		}
		Time.timeScale = 1f;
	}

	public void ChangeToState( EGameState state ) {
		mState = state;
		mIsCounting = false;

		if( state == EGameState.ManinMenu ) {
			GUIMgr.ActivateMenuUI();
		}
	}

	public void LoadScene( string name ) {
		IsLoading = true;
		SceneManager.LoadScene( name );
	}

	public FireBall InstantiateFireBall( string name, Vector3 pos ) {
		GameObject go = (GameObject)Instantiate( Resources.Load( name ) );
		FireBall ball = go.GetComponent< FireBall >();
		ball.Init();
		ball.Activate( pos );
		return ball;
	}
	#endregion

	#region internal functions
	void OnSceneLoaded( Scene scene, LoadSceneMode mode ) {
		IsLoading = false;

		CurLevel = FindObjectOfType< Level >();
		// A scene with no Level object only clears IsLoading and leaves player, hp and timer
		// untouched.
		if( CurLevel == null ) {
			return;
		}

		Player = FindObjectOfType< PlayerEntity >();
		Cat = FindObjectOfType< CatEntity >();

		PData.RestoreHp();
		PData.PlayedCount++;
		PData.Save();

		ReplayMgr.Load( scene.name );
		GameTime = 0f;
		mState = EGameState.Null;

		GUIMgr.ActivateGameUI();
		GUIMgr.GUIGo.Activate();
		mIsCounting = true;
	}
	#endregion
}
