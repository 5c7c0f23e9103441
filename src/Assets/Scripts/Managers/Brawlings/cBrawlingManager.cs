/// <summary>
/// Runs a brawl minigame as a four-state machine (INTRO, FIGHT, RESULT, NONE), with a tug-of-war
/// bar driven by player input and a steady drain. Update calls UpdateState every frame, and
/// UpdateState calls SetState when a countdown expires or the bar reaches an end. SetState runs the
/// entry actions for each state, then records the new state. Both methods share m_FightProgress (0
/// to 1, where 1 is a player win) and the m_TimerDelay, m_MessageDelay and m_fShakeTimer
/// countdowns. SetBrawlingEnabled(true) must run before any state other than NONE is entered,
/// because it assigns both Animation references that INTRO reads.
/// </summary>
public class cBrawlingManager : UnityEngine.MonoBehaviour {
    //////////
    // Properties
    //////////
    public enum eBrawlingState {
        INTRO,
        FIGHT,
        RESULT,
        NONE
    }
    public enum eAnimStates {
        ANIM_STATE_INTRO_PLAYER,
        ANIM_STATE_INTRO_ENEMY,
        ANIM_STATE_FIGHT_PLAYER,
        ANIM_STATE_FIGHT_ENEMY,
        ANIM_STATE_KNOCKOUT_PLAYER,
        ANIM_STATE_KNOCKOUT_ENEMY,
        ANIM_STATE_LOST,
        ANIM_STATE_POST_FIGHT_IDLE_PLAYER,
        ANIM_STATE_POST_FIGHT_IDLE_ENEMY
    }
    public UnityEngine.Vector3 m_GoalKeeperScale = new UnityEngine.Vector3(1.7f, 1.7f, 1.7f);
    public UnityEngine.GameObject m_ShootingGrass;
    public UnityEngine.GameObject m_Contents;
    private cBrawlingManager.eBrawlingState m_BrawlingState = cBrawlingManager.eBrawlingState.NONE;
    public UnityEngine.Vector3 m_PlayerPosition = new UnityEngine.Vector3(-1.3f, 0f, 0f);
    public UnityEngine.Vector3 m_PlayerRotation = new UnityEngine.Vector3(0f, 90f, 0f);
    public UnityEngine.Vector3 m_EnemyPosition = new UnityEngine.Vector3(1.3f, 0f, 0f);
    public UnityEngine.Vector3 m_EnemyRotation = new UnityEngine.Vector3(0f, -90f, 0f);
    public UnityEngine.Vector3 m_GoaliePosition = new UnityEngine.Vector3(0f, 0f, 28f);
    public UnityEngine.UI.Image m_HomeBar;
    public UnityEngine.UI.Image m_AwayBar;
    public UnityEngine.ParticleSystem m_CombatBarPFX;
    public UnityEngine.Color m_HomeColour;
    public UnityEngine.Color m_AwayColour;
    public UnityEngine.Color m_ThirdColour;
    public UnityEngine.GameObject m_KeyObjectTemplate;
    public UnityEngine.GameObject m_KeeperTemplate;
    public UnityEngine.GameObject m_BrawlerTemplate;
    /// <summary>
    /// Bar position from 0 to 1. Reaching 1 wins for the player and reaching 0 wins for the enemy.
    /// The home bar shows this value and the away bar shows 1 minus it.
    /// </summary>
    private float m_FightProgress = 0.5f;
    /// <summary>
    /// Drain per second once the fighting tutorial is done. SetBrawlingEnabled overwrites it from
    /// the difficulty manager.
    /// </summary>
    private float m_AwayFighterAmount = 0.1f;
    /// <summary>
    /// Slower drain per second, used while the fighting tutorial is still incomplete.
    /// </summary>
    private float m_TutorialAmount = 0.05f;
    /// <summary>
    /// Gain per second while input is held. With the defaults, holding input nets 5 - 0.1 = 4.9 per
    /// second, so the bar goes from 0.5 to 1 in about 0.1 s.
    /// </summary>
    private float m_HomeFighterAmount = 5f;
    /// <summary>
    /// Seconds between hit effects during FIGHT.
    /// </summary>
    public float m_fShakeDelay = 1f;
    //////////
    // Hidden
    //////////
    [UnityEngine.HideInInspector]
    public cGoalkeeper m_Goalkeeper;
    [UnityEngine.HideInInspector]
    public cBrawler m_EnemyBrawler;
    private UnityEngine.Animation m_EnemyAnimation;
    private UnityEngine.Animation m_PlayerAnimation;
    private cPitchManager.eType m_CurrentPitchType;
    /// <summary>
    /// Countdown to the next state in INTRO and RESULT.
    /// </summary>
    private float m_TimerDelay;
    /// <summary>
    /// Countdown to the popup trigger in INTRO and RESULT. In RESULT, m_TimerDelay only starts
    /// counting after this one runs out.
    /// </summary>
    private float m_MessageDelay;
    /// <summary>
    /// During FIGHT this repeats the hit effects. In RESULT it fires a single stronger shake.
    /// </summary>
    private float m_fShakeTimer;
    private cParticlesManager m_ParticlesManager;
    /// <summary>
    /// Rigidbodies of the three key objects. Each key is shown or hidden through the rigidbody's
    /// parent object.
    /// </summary>
    private UnityEngine.Rigidbody[] m_Keys = new UnityEngine.Rigidbody[3];
    private float m_PointsPerBrawl;
    /// <summary>
    /// Alternates each hit effect between the player side and the enemy side.
    /// </summary>
    private bool m_bAltGrunt;

    //////////
    // Functions
    //////////
    private void Awake () {
        // Without a master manager nothing is registered or instantiated, so every other method
        // would find null references.
        if (cMasterManager.GetInstance() == null) {
            return;
        }
        cMasterManager.GetInstance().m_BrawlingManager = this;
        UnityEngine.GameObject keeper = UnityEngine.Object.Instantiate(m_KeeperTemplate);
        keeper.transform.parent = m_Contents.transform;
        m_Goalkeeper = keeper.AddComponent<cGoalkeeper>();
        m_Goalkeeper.transform.localScale = m_GoalKeeperScale;
        UnityEngine.GameObject brawler = UnityEngine.Object.Instantiate(m_BrawlerTemplate);
        brawler.transform.parent = m_Contents.transform;
        // The brawler component can sit on a child of the spawned object.
        m_EnemyBrawler = brawler.GetComponentInChildren<cBrawler>();
        for (int i = 0; i < 3; ++i) {
            UnityEngine.GameObject key = UnityEngine.Object.Instantiate(m_KeyObjectTemplate);
            key.transform.parent = m_Contents.transform;
            m_Keys[i] = key.GetComponentInChildren<UnityEngine.Rigidbody>();
            // Keys start hidden. SetState(RESULT) reveals only as many as are won.
            m_Keys[i].transform.parent.gameObject.SetActive(false);
        }
        m_ParticlesManager = cMasterManager.GetInstance().m_ParticlesManager;
    }
    /// <summary>
    /// Runs only while the component is enabled, which SetBrawlingEnabled controls.
    /// </summary>
    private void Update () {
        UpdateState();
    }
    /// <summary>
    /// Shows or hides the brawl content and enables or disables this component. On enable, the
    /// animation references are assigned before SetState(INTRO) reads the player clip length and
    /// toggles both animation objects.
    /// </summary>
    public void SetBrawlingEnabled (bool bEnabled) {
        m_Contents.SetActive(bEnabled);
        if (bEnabled) {
            UpdateTweakables();
            cMasterManager.GetInstance().m_CameraManager.SetCameraType(cCameraManager.eCamera.BRAWLING);
            cMasterManager.GetInstance().m_InGameUIManager.EnableBrawling();
            m_EnemyBrawler.gameObject.SetActive(true);
            m_EnemyBrawler.SetupBrawler(this.m_EnemyPosition, this.m_EnemyRotation);
            m_PlayerAnimation = cMasterManager.GetInstance().m_CharacterManager.m_CharacterController.GetComponentInChildren<UnityEngine.Animation>();
            m_EnemyAnimation = this.m_EnemyBrawler.m_Animation;
            // Both characters' parent transforms are reset to the origin and turned -90 degrees
            // about X.
            m_PlayerAnimation.transform.parent.localPosition = new UnityEngine.Vector3(0, 0, 0);
            m_PlayerAnimation.transform.parent.localEulerAngles = new UnityEngine.Vector3(-90, 0, 0);
            m_EnemyAnimation.transform.parent.localPosition = new UnityEngine.Vector3(0, 0, 0);
            m_EnemyAnimation.transform.parent.localEulerAngles = new UnityEngine.Vector3(-90, 0, 0);
            m_Goalkeeper.StartShooting(this.m_GoaliePosition);
            TryUpdatePitchMaterial();
            SetState(cBrawlingManager.eBrawlingState.INTRO);
            m_bAltGrunt = false;

            // The difficulty rates are fetched after entering INTRO, which is enough because only
            // FIGHT reads them.
            cMasterManager.GetInstance().m_DifficultyManager.GetBrawlingDifficulty(
                out m_AwayFighterAmount, out m_HomeFighterAmount
            );
        }
        // Disabling stops Update, so the state machine freezes in whatever state it is in.
        this.enabled = bEnabled;
    }
    /// <summary>
    /// The grass material is reassigned only when the equipped pitch type differs from the last
    /// type applied here.
    /// </summary>
    private void TryUpdatePitchMaterial () {
        cPitchManager.cPitch pEquippedPitch = cMasterManager.GetInstance().m_PitchManager.m_EquippedPitch;
        cPitchManager.eType newPitchType = pEquippedPitch.m_Type;
        if (newPitchType != m_CurrentPitchType) {
            m_CurrentPitchType = newPitchType;
            UnityEngine.Renderer renderer = m_ShootingGrass.GetComponent<UnityEngine.Renderer>();
            renderer.material = pEquippedPitch.m_ShootingMaterial;
        }
    }

    //////////
    // State Transition Functions
    //////////
    public void SetState (cBrawlingManager.eBrawlingState brawlingState) {
        // A particle emission module is a handle, so setting enabled on this copy affects the live
        // system.
        var emissionModule = m_CombatBarPFX.emission;
        cMasterManager master = cMasterManager.GetInstance();
        switch (brawlingState) {
            case cBrawlingManager.eBrawlingState.INTRO:
                emissionModule.enabled = false;
                this.m_FightProgress = 0.5f;
                master.m_CameraManager.PlayBrawlIntro();
                // The intro lasts as long as the player's intro clip. A zero or negative length
                // falls back to 0.4 s.
                m_TimerDelay = this.m_PlayerAnimation.GetClip("hockey_player_brawling_intro_1").length;
                if (m_TimerDelay <= 0) {
                    m_TimerDelay = 0.4f;
                }
                m_MessageDelay = 0.5f;
                m_PlayerAnimation.gameObject.SetActive(false);
                m_EnemyAnimation.gameObject.SetActive(false);
                for (int i = 0; i < 3; ++i) {
                    m_Keys[i].transform.parent.gameObject.SetActive(false);
                    // Keys are moved back to their launch spot so that the impulse in RESULT
                    // starts from the same place every time.
                    m_Keys[i].transform.localPosition = new UnityEngine.Vector3(0.6f, 1f, 0);
                }
                m_HomeBar.fillAmount = this.m_FightProgress;
                m_AwayBar.fillAmount = 1 - this.m_FightProgress;
                // Places the bar particles at the filled edge of the home bar. For example, a
                // width of 400 at fill 0.5 gives x = 200.
                float x = m_HomeBar.rectTransform.sizeDelta.x * m_HomeBar.fillAmount;
                var tempPos = m_CombatBarPFX.transform.localPosition;
                m_CombatBarPFX.transform.localPosition = new UnityEngine.Vector3(x, tempPos.y, tempPos.z);
                m_PlayerAnimation.gameObject.SetActive(true);
                m_EnemyAnimation.gameObject.SetActive(true);
                SetPlayerAnim(m_PlayerAnimation, eAnimStates.ANIM_STATE_INTRO_PLAYER);
                SetPlayerAnim(m_EnemyAnimation, eAnimStates.ANIM_STATE_INTRO_ENEMY);
                // Counted on every entry into INTRO.
                master.m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.BRAWLS_ENTERED, 1);
                cMasterManager.GetInstance().m_FieldManager.ActivateReferees();
                break;
            case cBrawlingManager.eBrawlingState.FIGHT:
                cMasterManager.GetInstance().m_TutorialManager.TryStartingBrawlingTutorial();
                // Progress restarts at the midpoint, so each fight begins even.
                this.m_FightProgress = 0.5f;
                SetPlayerAnim(m_PlayerAnimation, eAnimStates.ANIM_STATE_FIGHT_PLAYER);
                SetPlayerAnim(m_EnemyAnimation, eAnimStates.ANIM_STATE_FIGHT_ENEMY);
                emissionModule.enabled = true;
                // The first hit comes after half a period. With the default delay of 1 that is
                // 0.45 s, then one hit every 1 s after that.
                this.m_fShakeTimer = m_fShakeDelay/2-0.05f;
                break;
            case cBrawlingManager.eBrawlingState.RESULT:
                emissionModule.enabled = false;
                m_TimerDelay = 1.8f;
                m_MessageDelay = 1.4f;
                ShowComicPopup();
                // Progress is clamped, so a win leaves it at exactly 1.
                if (m_FightProgress >= 1.0f) {
                    SetPlayerAnim(m_PlayerAnimation, eAnimStates.ANIM_STATE_KNOCKOUT_PLAYER);

                    cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.LOCKER_CLOSING, 0.4f);
                    cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.BRAWLING_KNOCKOUT_2, 0.5f);
                    SetPlayerAnim(m_EnemyAnimation, eAnimStates.ANIM_STATE_LOST);
                    // Keys won are 3 minus the current key balance, clamped to 0 up to the
                    // tweakable. For example, a balance of 1 with a cap of 2 gives 2, and a
                    // balance of 4 gives -1, clamped to 0.
                    int keysWon = 3 - cMasterManager.GetInstance().m_StoreManager.GetItemBalance("currency_keys");
                    keysWon = UnityEngine.Mathf.Clamp(keysWon, 0, cMasterManager.GetInstance().m_TweakablesManager.m_iBrawlingNumberOfKeysWon);
                    // Only the first keysWon key objects are shown and launched with an upward
                    // impulse.
                    for (int i = 0; i < keysWon; ++i) {
                        m_Keys[i].transform.parent.gameObject.SetActive(true);
                        m_Keys[i].AddForce(new UnityEngine.Vector3(0, 5, 0), UnityEngine.ForceMode.Impulse);
                    }
                    // Short delay before the single knockout shake that UpdateState runs in
                    // RESULT.
                    m_fShakeTimer = 0.35f;
                    master.m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.BRAWLS_WON, 1);
                    master.m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.PLAYER_SCORE, m_PointsPerBrawl);
                    master.m_TutorialManager.FinishBrawlingTutorial();
                } else {
                    SetPlayerAnim(m_PlayerAnimation, eAnimStates.ANIM_STATE_LOST);
                    SetPlayerAnim(m_EnemyAnimation, eAnimStates.ANIM_STATE_KNOCKOUT_ENEMY);

                    cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.LOCKER_CLOSING, 0.4f);
                    cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.BRAWLING_KNOCKOUT_1, 0.5f);
                    m_fShakeTimer = 0.35f;

                    cMasterManager.GetInstance().m_BrawlingTutorialController.ShowTutorialText(false);
                }
                break;
            case cBrawlingManager.eBrawlingState.NONE:
                emissionModule.enabled = false;
                break;
        }
        this.m_BrawlingState = brawlingState;
    }
    /// <summary>
    /// Advances the current state by one frame of Time.deltaTime and calls SetState when a
    /// countdown ends or the bar reaches an end.
    /// </summary>
    public void UpdateState () {
        switch (m_BrawlingState) {
            case cBrawlingManager.eBrawlingState.INTRO:
                // The message and the state change are separate countdowns. The "FightMessage"
                // popup fires at 0.5 s, and FIGHT starts when the intro clip length has run out.
                if (m_MessageDelay > 0) {
                    m_MessageDelay -= UnityEngine.Time.deltaTime;
                    if (m_MessageDelay <= 0) {
                        UnityEngine.Animator popupAnim = cMasterManager.GetInstance().m_UIMAnager.GetPageAnimator(cPage.ePage.GAME_TEXT);
                        if (popupAnim) {
                            popupAnim.enabled = true;
                            popupAnim.SetTrigger("FightMessage");
                        }
                    }
                }
                if (this.m_TimerDelay > 0) {
                    m_TimerDelay -= UnityEngine.Time.deltaTime;
                    if (m_TimerDelay <= 0) {
                        SetState(cBrawlingManager.eBrawlingState.FIGHT);
                    }
                }
                break;
            case cBrawlingManager.eBrawlingState.FIGHT :
                // The tutorial index is checked every frame, so finishing the tutorial switches to
                // the faster drain at once.
                if(!cMasterManager.GetInstance().m_PlayerSave.GetSaveData().GetHasCompletedTutorial((int)cTutorialManager.eTutorialIndex.FIGHTING))
                    m_FightProgress -= UnityEngine.Time.deltaTime * m_TutorialAmount;
                else
                    m_FightProgress -= UnityEngine.Time.deltaTime * m_AwayFighterAmount;
                if(cMasterManager.GetInstance().m_InputManager.IsPressed())
                    m_FightProgress += UnityEngine.Time.deltaTime * m_HomeFighterAmount;
                // Clamping keeps the bar within 0 to 1 and lets the end check below compare for
                // exact equality.
                m_FightProgress = UnityEngine.Mathf.Clamp(m_FightProgress, 0, 1);
                m_HomeBar.fillAmount = this.m_FightProgress;
                m_AwayBar.fillAmount = 1 - this.m_FightProgress;
                float x = m_HomeBar.rectTransform.sizeDelta.x * m_HomeBar.fillAmount;
                var tempPos = m_CombatBarPFX.transform.localPosition;
                m_CombatBarPFX.transform.localPosition = new UnityEngine.Vector3(x, tempPos.y, tempPos.z);
                // Particle colour fades from away to third to home across the bar. Fill 0.75 gives
                // Lerp(third, home, 0.5), and fill 0.25 gives Lerp(away, third, 0.5).
                if (m_HomeBar.fillAmount > 0.5f) {
                    m_CombatBarPFX.startColor = UnityEngine.Color.Lerp(m_ThirdColour, m_HomeColour, ((m_HomeBar.fillAmount - 0.5f) * 2));
                } else {
                    m_CombatBarPFX.startColor = UnityEngine.Color.Lerp(m_AwayColour, m_ThirdColour, (m_HomeBar.fillAmount * 2));
                }
                if(this.m_fShakeTimer > 0) {
                    this.m_fShakeTimer -= UnityEngine.Time.deltaTime;
                    if(this.m_fShakeTimer < 0) {
                        // The delay is added rather than assigned, so any overshoot carries into
                        // the next period and hits stay evenly spaced.
                        this.m_fShakeTimer += m_fShakeDelay;
                        cMasterManager.GetInstance().m_CameraManager.ShakeCamera(0.006f, 0.05f);

                        if (m_bAltGrunt) {
                            cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.BRAWLING_HIT);
                            cMasterManager.GetInstance().m_CharacterManager.m_CharacterController.GetRightHand().CreateDust();
                        } else {
                            cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.PLAYER_COLLISION_VOICE);
                            m_EnemyBrawler.SpawnDust();
                        }

                        cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.CATCH);
                        m_bAltGrunt = !m_bAltGrunt;
                    }
                }
                // Either end of the bar ends the fight. SetState(RESULT) then decides the winner
                // from m_FightProgress.
                if(this.m_FightProgress >= 1 || this.m_FightProgress <= 0)
                    SetState(cBrawlingManager.eBrawlingState.RESULT);
                break;
            case cBrawlingManager.eBrawlingState.RESULT:
                // Sequence in RESULT: the won or lost popup fires after 1.4 s, and only then does
                // the 1.8 s timer run, so the hand-off comes about 3.2 s after RESULT begins.
                if (m_MessageDelay > 0) {
                    m_MessageDelay -= UnityEngine.Time.deltaTime;
                    if (m_MessageDelay <= 0) {
                        UnityEngine.Animator popupAnim = cMasterManager.GetInstance().m_UIMAnager.GetPageAnimator(cPage.ePage.GAME_TEXT);
                        if (popupAnim) {
                            popupAnim.enabled = true;
                            if (m_FightProgress >= 1.0f) {
                                popupAnim.SetTrigger("WonMessage");
                                m_ParticlesManager.SetActive(cParticle.ePFX.TOUCHDOWN_CONFETTI, true, new UnityEngine.Vector3(0, 5, 0));
                                cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.CROWD_CHEER);
                            } else {
                                popupAnim.SetTrigger("LostMessage");
                                cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.CROWD_GROAN);
                            }
                        }
                    }
                } else if (this.m_TimerDelay > 0) {
                    m_TimerDelay -= UnityEngine.Time.deltaTime;
                    if (m_TimerDelay <= 0) {
                        // NONE is set before the game state changes. After that, UpdateState only
                        // keeps the winner's idle animation going.
                        SetState(cBrawlingManager.eBrawlingState.NONE);
                        if (m_FightProgress >= 1.0f) {
                            cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.RESULTS_SCREEN_SUCCESS);
                            // Recomputed with the same formula as in SetState, so it matches the
                            // keys shown only if the key balance has not changed in between.
                            int keysWon = 3 - cMasterManager.GetInstance().m_StoreManager.GetItemBalance("currency_keys");
                            keysWon = UnityEngine.Mathf.Clamp(keysWon, 0, cMasterManager.GetInstance().m_TweakablesManager.m_iBrawlingNumberOfKeysWon);
                            cMasterManager.GetInstance().m_StoreManager.GiveItemForFree("currency_keys", keysWon, "Won a fight", false);

                            // One tick always plays, even when no keys are won. A second and a
                            // third tick are added for two and three keys.
                            cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.KEYS_TICK_UP);
                            if (keysWon > 1) {
                                cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.KEYS_TICK_UP, 0.3f);
                            }
                            if (keysWon > 2) {
                                cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.KEYS_TICK_UP, 0.6f);
                            }
                            cMasterManager.GetInstance().m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.KEYS_COLLECTED, keysWon);
                        } else {        //Lost the fight
                            cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.CONTINUE_BRAWL_BY_WATCHING_VIDEO_SCREEN);
                        }

                    }
                }
                // No refill here, so the knockout shake fires once, 0.35 s into RESULT.
                if (this.m_fShakeTimer > 0) {
                    this.m_fShakeTimer -= UnityEngine.Time.deltaTime;
                    if(this.m_fShakeTimer < 0) {
                        cMasterManager.GetInstance().m_CameraManager.ShakeCamera(0.006f, 0.15f);
                    }
                }
                // Once the winner's knockout clip has stopped, the winner's end idle clip is
                // started again each time it finishes.
                if(this.m_FightProgress >= 1)           //Player wins, and verse versa
                {
                    if(!m_PlayerAnimation.isPlaying)
                        SetPlayerAnim(m_PlayerAnimation, eAnimStates.ANIM_STATE_POST_FIGHT_IDLE_PLAYER);
                }
                else
                {
                    if(!m_EnemyAnimation.isPlaying)
                        SetPlayerAnim(m_EnemyAnimation, eAnimStates.ANIM_STATE_POST_FIGHT_IDLE_ENEMY);
                }
                break;
            // The null checks matter because NONE is the initial state, and the animation
            // references stay null until SetBrawlingEnabled(true). The initial progress of 0.5
            // takes the enemy branch.
            case cBrawlingManager.eBrawlingState.NONE:
                if(this.m_FightProgress >= 1)
                {
                    if(m_PlayerAnimation != null && !m_PlayerAnimation.isPlaying)
                        SetPlayerAnim(m_PlayerAnimation, eAnimStates.ANIM_STATE_POST_FIGHT_IDLE_PLAYER);
                }
                else
                {
                    if(m_EnemyAnimation != null && !m_EnemyAnimation.isPlaying)
                        SetPlayerAnim(m_EnemyAnimation, eAnimStates.ANIM_STATE_POST_FIGHT_IDLE_ENEMY);
                }
                break;
        }
    }
    /// <summary>
    /// Maps an animation state to a clip name and plays it on the given Animation. It is used for
    /// both the player and the enemy.
    /// </summary>
    public void SetPlayerAnim(UnityEngine.Animation anim, eAnimStates animState) {
        switch (animState) {
            case eAnimStates.ANIM_STATE_INTRO_PLAYER:
                anim.Play("hockey_player_brawling_intro_1");
                break;
            case eAnimStates.ANIM_STATE_INTRO_ENEMY:
                anim.Play("hockey_player_brawling_intro_2");
                break;
            case eAnimStates.ANIM_STATE_FIGHT_PLAYER:
                anim.Play("hockey_player_brawling_1");
                break;
            case eAnimStates.ANIM_STATE_FIGHT_ENEMY:
                anim.Play("hockey_player_brawling_2");
                break;
            case eAnimStates.ANIM_STATE_KNOCKOUT_PLAYER:
                anim.Play("hockey_player_brawling_dragon_punch");
                break;
            case eAnimStates.ANIM_STATE_KNOCKOUT_ENEMY:
                anim.Play("hockey_player_brawling_dragon_punch_2");
                break;
            case eAnimStates.ANIM_STATE_LOST:
                anim.Play("hockey_player_brawling_lost");
                break;
            case eAnimStates.ANIM_STATE_POST_FIGHT_IDLE_PLAYER:
                anim.Play("hockey_player_brawling_end_idle_1");
                break;
            case eAnimStates.ANIM_STATE_POST_FIGHT_IDLE_ENEMY:
                anim.Play("hockey_player_brawling_end_idle_2");
                break;
        }
    }
    /// <summary>
    /// Caches the score awarded for a brawl win. It is read when RESULT records a win.
    /// </summary>
    public void UpdateTweakables () {
        m_PointsPerBrawl = cMasterManager.GetInstance().m_TweakablesManager.m_PointsPerBrawl;
    }
    public void ShowComicPopup () {
        UnityEngine.Animator popupAnim = cMasterManager.GetInstance().m_UIMAnager.GetPageAnimator(cPage.ePage.GAME_TEXT);
        if (popupAnim) {
            popupAnim.enabled = true;
            // Integer Random.Range excludes the upper bound, so one of the three triggers is
            // picked with equal odds.
            int rand = UnityEngine.Random.Range(0, 3);
            switch (rand) {
                case 0:
                    popupAnim.SetTrigger("BrawlingPow");
                    break;
                case 1:
                    popupAnim.SetTrigger("BrawlingSlap");
                    break;
                case 2:
                    popupAnim.SetTrigger("BrawlingBosh");
                    break;
            }
        }	
    }
}
