/*
 * Runs one level of a Unity game from a single scene object that other scripts reach through the
 * static me. Start spawns the chosen vehicle at a random Respawn point, mounts the chosen weapon,
 * copies the player's parts from its helper, spawns enemy_max enemies and shows "Ready". Each
 * Update reads the virtual sticks and buttons, switches between player and ship control, handles
 * the grapple rope to cible, and turns attack animation states into projectiles and sounds. finish
 * ends the level once, guarded by end, then saves best score and money. After that it sets
 * finishim, so a touch on the left half of the screen loads the menu and one on the right reloads
 * the level.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using UnityEngine.UI;
using RootMotion.FinalIK;
using PigeonCoopToolkit.Effects.Trails;

public class easy : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the instance that wakes last is the one every caller reaches.
    /// </summary>
    public static easy me { get; private set; }

	/// <summary>
	/// Set one second into Start. On_TouchDown and On_Swipe ignore touches until then.
	/// </summary>
	public bool ready  = false;
	public GameObject iam;
    public GameObject objend;

    public AudioClip[] sonclip;
    public AudioSource son;

    public SmoothTrail trail;
	public EasyFontTextMesh txtinfo;
	public EasyFontTextMesh txtscore;
    /// <summary>
    /// Drawn into txtscore every unpaused frame. finish adds it to the money total and compares it
    /// with the stored best for the level.
    /// </summary>
    public int score = 0;

    public AimIK vise;
    public FullBodyBipedIK ik;
    public GameObject Player;
	public float looklerp;
    public GameObject[] spawn;
    public GameObject bar;
    public bool end;
    public GameObject Target;
    
    public float reachTime;
    public bool Jump;
    public bool Crouch;
    public bool Shoot;
    public Vector2 move_player;
    public Vector2 move_cam;
    public Animator meca;
    public bool onetime;
    public GameObject Fleche;
    public GameObject ShootPos;
    public GameObject[] animaux;
    public GameObject[] StartPos;
    public GameObject[] Respawn;
    public GameObject[] prefab;
    /// <summary>
    /// Start spawns exactly this many enemies. With 0 it spawns none.
    /// </summary>
    public int enemy_max = 5;
    public GameObject bouton_controle_bateau;
    public Weapon weapon;
    public GameObject[] mask;
    /// <summary>
    /// While true, Update stops right after the craft check, so movement, rope, attacks and the
    /// fall check all freeze.
    /// </summary>
    public bool paused;
    public GameObject bateau_camera;
    public GameObject bateau;
    public GameObject Menu;
    /// <summary>
    /// Cleared when "shoot" is released and restored by after_drop one second later, so rope throws
    /// and releases are at most one per second.
    /// </summary>
    public bool canshoot;
    public float angle;
    /// <summary>
    /// These edge flags are true while the animator is in the matching attack state. Update uses
    /// them so each visit to a state fires its projectile only once.
    /// </summary>
    public bool atk_shu = false;
    private bool atk = false;
    private bool atk1 = false;
    private bool atk2 = false;
    private bool atk3 = false;
    private bool atk4 = false;
    private bool atk5 = false;
    private bool atk6 = false;
    private bool atk7 = false;
    public bool def;
    public AudioSource[] sonhit;
    public AudioSource[] sonsword;
    /// <summary>
    /// Set by godmod for half a second. Playerhit ignores hits while it is set.
    /// </summary>
    public bool invu;
    /// <summary>
    /// Playerhit takes one per hit, and finish starts when it reaches 0 or below.
    /// </summary>
    public int life = 5;
    public GameObject basic_Target;
    public GameObject menu_game;
    public GameObject menu_end;
    public EasyFontTextMesh txt_fin_score;
    public EasyFontTextMesh txt_fin_best;
    /// <summary>
    /// Set 2.5 seconds into finish. From then on, touches in On_TouchDown leave the level.
    /// </summary>
    public bool finishim;
    public LayerMask layer;
    public GameObject bateau_ennemy;
    public bool rope_ready;
    public Ship bateau_ship;
    /// <summary>
    /// True selects the branch of the "star" toggle that switches to the ship. False means the ship
    /// camera and controls are up, and left-half touches steer the ship.
    /// </summary>
    public bool bateau_bool = true;
    public GameObject bouton_abordage;


    void Awake()
    {
        // Publishes this instance for static access, for example by other scripts calling
        // Playerhit or godmod.
        me = this;
    }

    /// <summary>
    /// Opens the inventory, hides every mask object and pauses Update. Backloot undoes the hiding
    /// and the pause.
    /// </summary>
    public void Goloot()
    {
        // Update checks "craft" before its paused early return, so this can run again while
        // already paused.
        invo.me.TryOpen();
        foreach (GameObject who in mask)
        {
            who.SetActive(false);
        }
        paused = true;
    }

    public void Backloot()
    {
        foreach (GameObject who in mask)
        {
            who.SetActive(true);
        }
        paused = false;
    }

    /// <summary>
    /// Replays son with whatever clip it currently holds, which may be the last one chosen by
    /// playsound.
    /// </summary>
    public void play_jump_sound()
    {
        son.Play();
    }

    /// <summary>
    /// A coroutine Start: everything up to the first yield runs before the first Update. That is
    /// why all the references Update reads are assigned there.
    /// </summary>
    IEnumerator Start ()
    {

        // The interstitial is loaded now and only shown at the end of finish.
        SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
        Respawn = GameObject.FindGameObjectsWithTag("Respawn");
        // Spawns the selected vehicle at a random "Respawn"-tagged object, which needs at least
        // one such object in the scene.
        GameObject obj = Instantiate(GameManager.me.car[GameManager.me.incar].iam, Respawn[Random.Range(0, Respawn.Length)].transform.position, Quaternion.identity);
        helper help = obj.GetComponent<helper>();
        // The weapon is created at the helper's mount point and parented to it, so it moves with
        // the player.
        GameObject objw = Instantiate(GameManager.me.weapon[GameManager.me.inweapon].iam, help.weapon_pos.transform.position, help.weapon_pos.transform.rotation);
        objw.transform.parent = help.weapon_pos.transform;
        // The whole hierarchy is renamed "Player". It starts inactive and is switched on by the
        // "star" toggle in bb.
        player_root = obj.transform.root.gameObject;
        player_root.name = "Player";
        Player = help.Player;
        
        
        meca = help.meca;
        trail = help.trail;
        ik = help.ik;
        ShootPos = help.ShootPos;
        Target = help.Target;
        weapon = help.weapon;
        cible = GameObject.Find("cible");
        player_root.SetActive(false);
        StartPos = GameObject.FindGameObjectsWithTag("StartPos");
        int i = 0;
        while(i<enemy_max)
        {
            // Each enemy gets an independent random prefab and random "StartPos" point, so two can
            // share a point.
            Instantiate(prefab[Random.Range(0, prefab.Length)] , StartPos[Random.Range(0 , StartPos.Length)].transform.position, Quaternion.identity);
            i++;
        }
        txtinfo.Text = "Ready";
        yield return new WaitForSeconds(1);
        txtinfo.Text = "";
        ready = true;
       
        end = false;
        // Nothing follows this wait, so the coroutine simply ends a minute later.
        yield return new WaitForSeconds(60);
    }

    public void animaux_dead()
    {

    }

	/// <summary>
	/// Per frame: craft check, pause gate, input, rope proximity, fall check, then animator-driven
	/// attacks and the sword trail.
	/// </summary>
	void Update ()
	{
        if (ETCInput.GetButtonDown("craft"))
        {
            Goloot();
        }

        if (paused)
        {
            return;
        }

        // Both vectors hold the vertical axis in x and the horizontal axis in y.
        move_cam = new Vector2(ETCInput.GetAxis("Vertical2"), ETCInput.GetAxis("Horizontal2"));
        move_player = new Vector2(ETCInput.GetAxis("Vertical"), ETCInput.GetAxis("Horizontal"));
        // bb runs before the rope proximity check, so a rope thrown this frame is checked against
        // cible in the same Update.
        bb();
        txtscore.Text = score.ToString();

        // While a rope is out, rope_ready is false and this proximity check runs; once the
        // player is within 2.5 units of cible, any rope is removed and the ship control button is
        // offered again.
        if (!rope_ready)
        {
            if (Vector3.Distance(cible.transform.position, Player.transform.position) < 2.5f)
            {
                // The null test also holds after Destroy has taken effect, because Unity makes a
                // destroyed object compare equal to null.
                if (quick != null)
                {
                    Destroy(quick.gameObject);
                }

                bouton_controle_bateau.SetActive(true);
                ik.solver.leftHandEffector.positionWeight = 0;
                Target.GetComponent<Rigidbody>().isKinematic = true;
            }
        }

        // Falling below y = 0 ends the level. This runs every frame while below, but finish sets
        // end before its first yield, so only the first call does anything.
        if (Player.transform.position.y < 0)
        {
            StartCoroutine("finish");
            player_root.SetActive(false);
            bateau_camera.SetActive(true);
        }

        // Only layer 0 is inspected, and states are matched by their full "Base Layer.<name>"
        // hash.
        AnimatorStateInfo stateinfo = meca.GetCurrentAnimatorStateInfo(0);
        if(stateinfo.nameHash == Animator.StringToHash("Base Layer.shuriken"))
        {
            if(!atk_shu)
            {
                atk_shu = true;
                StartCoroutine("create_shuriken");
            }
        }
        else
        {
            atk_shu = false;
        }


        // Same pattern for each attack state. On entry it starts create_fleche once and picks the
        // next combo value, and the flag resets when the animator leaves the state.
        if (stateinfo.nameHash == Animator.StringToHash("Base Layer.atk"))
        {
            if (!atk)
            {
                atk = true;
                StartCoroutine("create_fleche");
                meca.SetInteger("combo", rand_combo());
            }
        }
        else
        {
            atk = false;
        }

        if (stateinfo.nameHash == Animator.StringToHash("Base Layer.atk1"))
        {
            if (!atk1)
            {
                atk1 = true;
                StartCoroutine("create_fleche");
                meca.SetInteger("combo", rand_combo());
            }
        }
        else
        {
            atk1 = false;
        }

        if (stateinfo.nameHash == Animator.StringToHash("Base Layer.atk2"))
        {
            if (!atk2)
            {
                atk2 = true;
                StartCoroutine("create_fleche");
                meca.SetInteger("combo", rand_combo());
            }
        }
        else
        {
            atk2 = false;
        }

        if (stateinfo.nameHash == Animator.StringToHash("Base Layer.atk3"))
        {
            if (!atk3)
            {
                atk3 = true;
                StartCoroutine("create_fleche");
                meca.SetInteger("combo", rand_combo());
            }
        }
        else
        {
            atk3 = false;
        }

        if (stateinfo.nameHash == Animator.StringToHash("Base Layer.atk4"))
        {
            if (!atk4)
            {
                atk4 = true;
                StartCoroutine("create_fleche");
                meca.SetInteger("combo", rand_combo());
            }
        }
        else
        {
            atk4 = false;
        }

        if (stateinfo.nameHash == Animator.StringToHash("Base Layer.atk5"))
        {
            if (!atk5)
            {
                atk5 = true;
                StartCoroutine("create_fleche");
                meca.SetInteger("combo", rand_combo());
            }
        }
        else
        {
            atk5 = false;
        }

        if (stateinfo.nameHash == Animator.StringToHash("Base Layer.atk6"))
        {
            if (!atk6)
            {
                atk6 = true;
                StartCoroutine("create_fleche");
                meca.SetInteger("combo", rand_combo());
            }
        }
        else
        {
            atk6 = false;
        }

        // The trail is drawn only in the listed states. Plain "atk" is not among them, so the
        // first attack swings without a trail.
        if(stateinfo.nameHash == Animator.StringToHash("Base Layer.atk1") ||
           stateinfo.nameHash == Animator.StringToHash("Base Layer.atk2") ||
           stateinfo.nameHash == Animator.StringToHash("Base Layer.atk3") ||
           stateinfo.nameHash == Animator.StringToHash("Base Layer.atk4") ||
           stateinfo.nameHash == Animator.StringToHash("Base Layer.atk5") ||
           stateinfo.nameHash == Animator.StringToHash("Base Layer.atk6") ||
           stateinfo.nameHash == Animator.StringToHash("Base Layer.atk7") ||
           stateinfo.nameHash == Animator.StringToHash("Base Layer.atk8"))
        {
            trail.Emit = true;
        }
        else
        {
            trail.Emit = false;
        }

    }

    /// <summary>
    /// Picks the next combo index in 0..5 that differs from the current one. Random.Range(0, 6)
    /// excludes 6, and a repeat is bumped by one with 5 wrapping to 0. For example, with last 3 a
    /// roll of 3 gives 4, and with last 5 a roll of 5 gives 6, which becomes 0.
    /// </summary>
    public int rand_combo()
    {
        int last = meca.GetInteger("combo");
        int ran = Random.Range(0, 6);
        if(last == ran)
        {
            ran = ran + 1;
            if (ran == 6)
            {
                ran = 0;
            }
        }
        return ran;
    }

    /// <summary>
    /// Stopping the pending stopmod first restarts the half-second window, so invulnerability
    /// always lasts 0.5 s from the latest call.
    /// </summary>
    public void godmod()
    {
        StopCoroutine("stopmod");
        invu = true;
        StartCoroutine("stopmod");
    }

    IEnumerator stopmod()
    {
        yield return new WaitForSeconds(0.5f);
        invu = false;
    }

    /// <summary>
    /// A hit counts only while not invulnerable and before the level has ended. Each one plays a
    /// random hit sound and the hit animation.
    /// </summary>
    public void Playerhit()
    {
        if(!invu && !end)
        {
            sonhit[Random.Range(0, sonhit.Length)].Play();
            meca.Play("Base Layer.hit");
            life = life - 1;
            if (life <= 0)
            {
                meca.Play("Base Layer.dead");
                // finish checks end itself, so further hits after death cannot run it twice.
                StartCoroutine("finish");
            }
        }

    }


    IEnumerator create_shuriken()
    {
        yield return new WaitForSeconds(0.25f);
        // The 0.25 s delay makes the shot come partway into the shuriken animation rather than on
        // the frame the state is entered.
        weapon.oneshoot();
    }

    IEnumerator create_fleche()
    {
        yield return new WaitForSeconds(0.1f);
        // The projectile spawns at ShootPos with its rotation and is tagged "Player". Each call
        // also plays one random sword sound.
        GameObject Obj = Instantiate(Fleche, ShootPos.transform.position, ShootPos.transform.rotation);
        Obj.tag = "Player";
        sonsword[Random.Range(0, sonsword.Length)].Play();
    }

    public void play_hit_sound()
    {
        sonhit[Random.Range(0, sonhit.Length)].Play();
    }

    /// <summary>
    /// Shows tt in txtinfo for half a second and then clears it.
    /// </summary>
    IEnumerator texto(string tt)
	{
		txtinfo.Text = tt;
		yield return new WaitForSeconds(0.5f);
		txtinfo.Text = "";
	}
		

	void fall()
	{
		TweenParms tween  = new TweenParms();
		// The last argument makes the move relative, so the transform is pushed 1.3 units down
		// from where it is, with a bounce ease over 0.25 s.
		tween.Prop("position", new Vector3(0, -1.3f, 0), true);
		tween.Ease(EaseType.EaseInOutBounce);
		tween.Loops(1, LoopType.Yoyo);
		HOTween.To(transform, 0.25f, tween);
	}

    /// <summary>
    /// end is set before the first yield, so a second StartCoroutine("finish") in the same frame
    /// already sees it and does nothing.
    /// </summary>
    IEnumerator finish()
    {
        if(!end)
        {
            end = true;
            menu_game.SetActive(false);
            yield return new WaitForSeconds(1);
            menu_end.SetActive(true);
            // The best score is stored per level at GameManager.me.inlevel, and it is raised only
            // when this run's score is strictly higher.
            int i = GameManager.me.inlevel;

            if (GameManager.me.lvl[i] < score)
            {
                GameManager.me.lvl[i] = score;
            }
            GameManager.me.money = GameManager.me.money + score;
            txt_fin_score.Text = "Score: " + score.ToString() ;
            txt_fin_best.Text = "Best: " +GameManager.me.lvl[i].ToString() ;
            // Progress is saved as soon as best score and money are updated, before finishim lets
            // a touch leave the level and end this coroutine.
            GameManager.me.saveProgress();
           
            // After 1.5 s the end menu accepts touches and the interstitial loaded in Start is
            // shown.
            yield return new WaitForSeconds(1.5f);
            finishim = true;
            SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
        }
    }


	//  CALLBACK FUNCTIONS  ----	
	void On_Cancel(Gesture gesture) // cancel the current gesture
	{

	}
	
	
	void On_TouchStart(Gesture gesture) // triggered when a finger touch the screen
	{
    }

    /// <summary>
    /// Throws a grapple rope from cible to the player. rope_ready is set false here, so the
    /// proximity check in Update removes the rope once the player reaches cible.
    /// </summary>
    public void rope()
    {
        // Clearing rope_ready turns on the proximity check in Update, which removes the rope once
        // the player is within 2.5 units of cible.
        rope_ready = false;
        menu_game.SetActive(true);
        son.Play();
        bouton_controle_bateau.SetActive(false);
        float distance = Vector3.Distance(cible.transform.position, Player.transform.position);
        Vector3 playerposition = ik.solver.leftHandEffector.position;
        
        Debug.Log(playerposition + "distance " + distance);
        // Target is moved to the player and set free with zero velocity, then moved to the left
        // hand's IK position. That way the rope's attach point starts at the hand.
        Target.transform.position = Player.transform.position;
        Target.GetComponent<Rigidbody>().isKinematic = false;
        Target.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Target.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        Target.GetComponent<Rigidbody>().MovePosition(playerposition);
        QuickRope2 temprope = QuickRope2.Create(cible.transform.position, Target.transform.position, BasicRopeTypes.Line);
        temprope.enablePhysics = true;
        temprope.enableRopeController = true;
        temprope.ApplyRopeSettings();
        quick = temprope.GetComponent<QuickRope2>();
        quick.AttachObject(cible, 0, false);

        // The player hangs on the rope's last joint, and Target sits four joints before it,
        // clamped to 0. For example, 12 joints gives the player 11 and Target 7, while 3 joints
        // gives -2, which clamps to 0.
        temprope.AttachObject(Player, temprope.Joints.Count - 1, true);
        int newjoint = temprope.Joints.Count - 5;
		if (newjoint < 0)
		{
			newjoint = 0;
		}

		temprope.AttachObject(Target, newjoint, true);
	    temprope.FreeFallMode = false;
        temprope.GetComponent<Rigidbody>().isKinematic = true;
        temprope.maxRopeLength = 20;
        // With full position weight the left hand follows Target, so the hand stays on the rope
        // point.
        ik.solver.leftHandEffector.target = Target.transform;
        ik.solver.leftHandEffector.positionWeight = 1;
        temprope.minRopeLength = 3;
        // Pull speed grows with the vehicle's def value: def 0 gives 25, and def 2 gives 75 for
        // both acceleration and maxVelocity.
        temprope.acceleration = 25 * (GameManager.me.car[GameManager.me.incar].def + 1);
        temprope.maxVelocity = 25 * (GameManager.me.car[GameManager.me.incar].def + 1);
        temprope.sleepVelocity = 0.5f;
        temprope.dampening = 0.96f;
        Player.GetComponent<Rigidbody>().isKinematic = false;
    }
	
	/// <summary>
	/// Screen.width / 2 is integer division, so for a width of 1081 the split is at 540. A touch
	/// exactly on the split falls into neither half.
	/// </summary>
	void On_TouchDown(Gesture gesture) // triggered at each frame a finger remains down
	{
        // In ship mode a left-half drag turns bar by the raw horizontal delta in degrees, but
        // steers with that delta clamped to [-1, 1]. A delta of 4.2 turns the bar 4.2 degrees and
        // steers with 1.
        if (!bateau_bool)
        {
            if (Screen.width / 2 > gesture.position.x)
            {

                Vector3 angles = bar.transform.eulerAngles;

                angles.z = angles.z + gesture.deltaPosition.x;

                bar.transform.eulerAngles = angles;
                bateau_ship.setSteerInput(Mathf.Clamp(gesture.deltaPosition.x, -1, 1));
            }
        }

        if (gesture.pickedObject != null)
        {
            if(gesture.pickedObject.name == "retry")
            {
            }
            else if(gesture.pickedObject.name == "back")
            {
            }
        }

        if (ready)
        {
            if (Screen.width / 2 > gesture.position.x)
            {
                // Once finishim is set, left-half touches go back to the "Menu" scene and
                // right-half touches reload the current scene.
                if(finishim)
                {
                    Application.LoadLevel("Menu");
                }

            }
            else if (Screen.width / 2 < gesture.position.x)
            {
                if(finishim)
                {
                    Application.LoadLevel(Application.loadedLevelName);
                }

            }
        }
    }

    /// <summary>
    /// The clip is swapped only when nothing is playing, so a sound already playing is never cut
    /// off.
    /// </summary>
    void playsound()
    {
        if (!son.isPlaying)
        {
            son.clip = sonclip[Random.Range(0, sonclip.Length)];
            son.Play();
        }
    }

    /// <summary>
    /// Polled input for the frame. Jump and Shoot are overwritten here every unpaused Update, so
    /// values set by On_ButtonDown or On_ButtonUp last until the next call.
    /// </summary>
    public void bb()
    {

        Jump = ETCInput.GetButton("jump");
        Shoot = ETCInput.GetButton("atk");

        // Acting on release rather than press means one tap flips the mode exactly once.
        if (ETCInput.GetButtonUp("star"))
        {
            if(bateau_bool)
            {
                bateau_bool = false;
                player_root.SetActive(false);
                bateau_camera.SetActive(true);
                beauteau_control.SetActive(true);
                player_control.SetActive(false);
            }
            else if(!bateau_bool)
            {
                bateau_bool = true;
                bateau_camera.SetActive(false);
                beauteau_control.SetActive(false);
                player_root.SetActive(true);
                player_control.SetActive(true);
                // Coming back from the ship always puts the player at the first Respawn object
                // found in Start.
                Player.transform.position = Respawn[0].transform.position;
            }

        }

       
            // The ship's broadside coroutines are started by name whatever the current mode is.
            if (ETCInput.GetButtonDown("atkdroite"))
            {
                bateau_ship.StartCoroutine("shoot_right");
            }
            if (ETCInput.GetButtonDown("atkgauche"))
            {
                bateau_ship.StartCoroutine("shoot_left");
            }

        // Releasing "shoot" either drops an existing rope or, if a "abordage" object exists, moves
        // cible onto it and throws a new rope. Without such an object nothing happens apart from
        // the cooldown.
        if (ETCInput.GetButtonUp("shoot") && canshoot)
        {
            canshoot = false;
            StartCoroutine("after_drop");
            if (quick != null)
            {
                
                Destroy(quick.gameObject);
                ik.solver.leftHandEffector.positionWeight = 0;
                Target.GetComponent<Rigidbody>().isKinematic = true;
                rope_ready = false;
                bouton_controle_bateau.SetActive(true);
            }
            else
            {
                if (GameObject.Find("abordage") != null)
                {
                    cible.transform.position = GameObject.Find("abordage").transform.position;
                    rope();
                }
            }
        }
    }

    //*************	Touches Virtuelles	*************
    void On_ButtonDown(string buttonName) // Fire a message on button down
    {
        if (buttonName == "Jump")
        {
            Jump = true;
        }
        else if (buttonName == "atk")
        {
            Shoot = true;
        }
        else if (buttonName == "star")
        {
        }
        else if (buttonName == "atkdroite")
        {

        }
        else if (buttonName == "atkgauche")
        {

        }
        else if (buttonName == "Shoot")
        {
        }

    }

    /// <summary>
    /// Re-enables "shoot" one second after the last throw or release.
    /// </summary>
    IEnumerator after_drop()
    {
        yield return new WaitForSeconds(1);
            canshoot = true;

        if (quick != null)
        {
        }

    }

    /// <summary>
    /// Empty handler. It is still subscribed in OnEnable.
    /// </summary>
    void On_ButtonPress(string buttonName) // Fire a message for this frame if the button is down
    {
		
    }

    void On_ButtonUp(string buttonName) // Fire a message on button up
    {
        if (buttonName == "Jump")
        {
            Jump = false;
        }
        else if (buttonName == "atk")
        {
            Shoot = false;
        }
        else if (buttonName == "star")
        {
        }
        else if (buttonName == "Shoot")
        {
        }
    }

    /// <summary>
    /// The live rope created by rope(). It is destroyed by the "shoot" release in bb or by the
    /// proximity check in Update.
    /// </summary>
    public QuickRope2 quick;
    /// <summary>
    /// The anchor object the rope starts from. It is found by name in Start and moved onto
    /// "abordage" before each throw.
    /// </summary>
    public GameObject cible;
    public bool ropping_plus;
    public bool ropping_moin;
    public bool star;
    public GameObject beauteau_control;
    public GameObject player_control;
    public GameObject player_root;
    /// <summary>
    /// Chooses whether On_Swipe treats the whole screen as one area or splits it into left and
    /// right halves.
    /// </summary>
    public bool twoplayer;
	
	void readybis()
	{
		ready = true;
	}
	
	void On_TouchUp(Gesture gesture) // triggered when a finger stop touching the screen
	{

	}
	
	void On_SimpleTap(Gesture gesture) // Simple tap
	{

	}
	
	void On_DoubleTap(Gesture gesture) // Double tap
	{

	}
	
	void On_LongTapStart(Gesture gesture) // Long tap
	{

	}
	
	void On_LongTap(Gesture gesture) // Long tap
	{

	}
	
	void On_LongTapEnd(Gesture gesture) // On long tap end
	{

	}

	void On_DragStart(Gesture gesture) // Drag gesture
	{

	}
	
	void On_Drag(Gesture gesture) // Drag gesture
	{

	}
	
	void On_DragEnd(Gesture gesture) // Drag gesture
	{
	}
	
	void On_SwipeStart(Gesture gesture) // Start a swipe gesture
	{
	}
	
	/// <summary>
	/// Swipes are matched by the name of the swipe direction. Every branch is empty, so only the
	/// ready gate and the screen split take effect.
	/// </summary>
	void On_Swipe(Gesture gesture) // a swipe gesture
	{
        if (ready)
        {
            if (!twoplayer)
            {
                if (gesture.swipe.ToString() == "Left")
                {
                }
                if (gesture.swipe.ToString() == "Right")
                {
                }
                if (gesture.swipe.ToString() == "Up")
                {
                }
                if (gesture.swipe.ToString() == "Down")
                {
                }
            }
            else if (Screen.width / 2 > gesture.position.x)
            {
                if (gesture.swipe.ToString() == "Left")
                {
                }
                if (gesture.swipe.ToString() == "Right")
                {
                }
                if (gesture.swipe.ToString() == "Up")
                {
                }
                if (gesture.swipe.ToString() == "Down")
                {
                }
            }
           else if (Screen.width / 2 < gesture.position.x)
            {
                if (gesture.swipe.ToString() == "Left")
                {
                }
                if (gesture.swipe.ToString() == "Right")
                {
                }
                if (gesture.swipe.ToString() == "Up")
                {
                }
                if (gesture.swipe.ToString() == "Down")
                {
                }
            }
        }
    }
	
	void On_SwipeEnd(Gesture gesture) // swipe end
	{

	}

    void On_TouchStart2Fingers(Gesture gesture) // triggered when 2 fingers touch the screen
    {

    }

    void On_TouchDown2Fingers(Gesture gesture) // triggered each frame when 2 fingers remains down
    {
    }

    void On_TouchUp2Fingers(Gesture gesture) // triggered when 2 fingers stop touching the screen
    {
    }

    void On_SimpleTap2Fingers(Gesture gesture) // triggered when 2 fingers tap the screen
    {
    }

    void On_DoubleTap2Fingers(Gesture gesture) // triggered when 2 fingers double tap the screen
    {
    }

    void On_LongTapStart2Fingers(Gesture gesture) // trigered when 2 fingers tap the screen  longly
    {

    }

    void On_LongTap2Fingers(Gesture gesture) // triggered when 2 fingers remains longly tap down
    {
    }

    void On_LongTapEnd2Fingers(Gesture gesture) // triggered when the 2 fingers stop the long tap
    {
    }

    void On_Twist(Gesture gesture) // start twisting the view
    {

    }

    void On_TwistEnd(Gesture gesture) // End a twist gesture
    {
    }

    void On_PinchIn(Gesture gesture) // Pinching the view. Gesture.deltaPinch < 1 pinch in, >1 pinch out
    {

    }

    void On_PinchOut(Gesture gesture) // The pinch is in the out way
    {

    }

    void On_PinchEnd(Gesture gesture) // The picth ends
    {
    }

    void On_DragStart2Fingers(Gesture gesture) // 2 fingers drag start
    {

    }

    void On_Drag2Fingers(Gesture gesture) // 2 fingers drag
    {
    }

    void On_DragEnd2Fingers(Gesture gesture) // 2 fingers drag end
    {

    }

    void On_SwipeStart2Fingers(Gesture gesture) // 2 fingers swipe start movement
    {

    }

    void On_Swipe2Fingers(Gesture gesture) // 2 fingers swipe
    {
    }

    void On_SwipeEnd2Fingers(Gesture gesture) // 2 fingers swipe end
    {
    }

    //*************	MotherFunctions  *************

    public GameObject proche(GameObject[] arrayPlayers, Vector3 pos)
    {
        // Returns the object nearest to pos, but only if it is closer than 1000 units. It returns
        // null for an empty array or when all objects are farther. On a tie the earlier object
        // wins, because the test is strict.
        GameObject closest = null;
        float closestDist = 1000f;
        foreach (GameObject go in arrayPlayers)
        {
            float dist = Vector3.Distance(go.transform.position, pos);

            if (dist < closestDist)
            {
                closestDist = dist;
                closest = go;
            }
        }
        return closest;
    }

    /// <summary>
    /// Picks a random point inside the area's BoxCollider world bounds in x and z, with y fixed at
    /// 0. The area must have a BoxCollider.
    /// </summary>
    public Vector3 randompos(GameObject area)
    {
        float xMin = area.GetComponent<BoxCollider>().bounds.min.x;
        float xMax = area.GetComponent<BoxCollider>().bounds.max.x;

        float zMin = area.GetComponent<BoxCollider>().bounds.min.z;
        float zMax = area.GetComponent<BoxCollider>().bounds.max.z;

        float xPos = Random.Range(xMin, xMax);
        float zPos = Random.Range(zMin, zMax);
        return new Vector3(xPos, 0, zPos);
    }

    //*************	End Touches Virtuelles	*************  

    void OnEnable ()
	{

		// The EasyTouch events are static, so each handler is added here and removed in OnDisable.
		// This way a disabled object gets no gestures.
		EasyTouch.On_Cancel += On_Cancel;
		EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;
		EasyTouch.On_SimpleTap += On_SimpleTap;
		EasyTouch.On_DoubleTap += On_DoubleTap;	
		EasyTouch.On_LongTapStart += On_LongTapStart;
		EasyTouch.On_LongTap += On_LongTap;
		EasyTouch.On_LongTapEnd += On_LongTapEnd;
        EasyTouch.On_DragStart += On_DragStart;
		EasyTouch.On_Drag += On_Drag;
		EasyTouch.On_DragEnd += On_DragEnd;
		EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
		EasyTouch.On_TouchStart2Fingers += On_TouchStart2Fingers;
		EasyTouch.On_TouchDown2Fingers += On_TouchDown2Fingers;
		EasyTouch.On_TouchUp2Fingers += On_TouchUp2Fingers;
		EasyTouch.On_SimpleTap2Fingers += On_SimpleTap2Fingers;
		EasyTouch.On_DoubleTap2Fingers += On_DoubleTap2Fingers; 
		EasyTouch.On_LongTapStart2Fingers += On_LongTapStart2Fingers;
		EasyTouch.On_LongTap2Fingers += On_LongTap2Fingers;
		EasyTouch.On_LongTapEnd2Fingers += On_LongTapEnd2Fingers;
		EasyTouch.On_Twist += On_Twist;
		EasyTouch.On_TwistEnd += On_TwistEnd;
		EasyTouch.On_PinchIn += On_PinchIn;
		EasyTouch.On_PinchOut += On_PinchOut;
		EasyTouch.On_PinchEnd += On_PinchEnd;
		EasyTouch.On_DragStart2Fingers += On_DragStart2Fingers;
		EasyTouch.On_Drag2Fingers += On_Drag2Fingers;
		EasyTouch.On_DragEnd2Fingers += On_DragEnd2Fingers;
		EasyTouch.On_SwipeStart2Fingers += On_SwipeStart2Fingers;
		EasyTouch.On_Swipe2Fingers += On_Swipe2Fingers;
		EasyTouch.On_SwipeEnd2Fingers += On_SwipeEnd2Fingers;

	}

	void OnDisable ()
	{
		EasyTouch.On_Cancel -= On_Cancel;
		EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;
		EasyTouch.On_SimpleTap -= On_SimpleTap;	
		EasyTouch.On_DoubleTap -= On_DoubleTap;
		EasyTouch.On_LongTapStart -= On_LongTapStart;
		EasyTouch.On_LongTap -= On_LongTap;
		EasyTouch.On_LongTapEnd -= On_LongTapEnd;		
		EasyTouch.On_DragStart -= On_DragStart;
		EasyTouch.On_Drag -= On_Drag;
		EasyTouch.On_DragEnd -= On_DragEnd;		
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;		
		EasyTouch.On_TouchStart2Fingers -= On_TouchStart2Fingers;
		EasyTouch.On_TouchDown2Fingers -= On_TouchDown2Fingers;
		EasyTouch.On_TouchUp2Fingers -= On_TouchUp2Fingers;
		EasyTouch.On_SimpleTap2Fingers -= On_SimpleTap2Fingers;
		EasyTouch.On_DoubleTap2Fingers -= On_DoubleTap2Fingers; 
		EasyTouch.On_LongTapStart2Fingers -= On_LongTapStart2Fingers;
		EasyTouch.On_LongTap2Fingers -= On_LongTap2Fingers;
		EasyTouch.On_LongTapEnd2Fingers -= On_LongTapEnd2Fingers;	
		EasyTouch.On_Twist -= On_Twist;
		EasyTouch.On_TwistEnd -= On_TwistEnd;
		EasyTouch.On_PinchIn -= On_PinchIn;
		EasyTouch.On_PinchOut -= On_PinchOut;
		EasyTouch.On_PinchEnd -= On_PinchEnd;
		EasyTouch.On_DragStart2Fingers -= On_DragStart2Fingers;
		EasyTouch.On_Drag2Fingers -= On_Drag2Fingers;
		EasyTouch.On_DragEnd2Fingers -= On_DragEnd2Fingers;
		EasyTouch.On_SwipeStart2Fingers -= On_SwipeStart2Fingers;
		EasyTouch.On_Swipe2Fingers -= On_Swipe2Fingers;
		EasyTouch.On_SwipeEnd2Fingers -= On_SwipeEnd2Fingers;
	}
	
	void OnDestroy ()
	{
		// Removes the same handlers again on destroy. Removing a handler that is not subscribed
		// leaves the event unchanged, so this is harmless after OnDisable.
		EasyTouch.On_Cancel -= On_Cancel;
		EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchDown -= On_TouchDown;        
        EasyTouch.On_TouchUp -= On_TouchUp;
		EasyTouch.On_SimpleTap -= On_SimpleTap;	
		EasyTouch.On_DoubleTap -= On_DoubleTap;
		EasyTouch.On_LongTapStart -= On_LongTapStart;
		EasyTouch.On_LongTap -= On_LongTap;
		EasyTouch.On_LongTapEnd -= On_LongTapEnd;
		EasyTouch.On_DragStart -= On_DragStart;
		EasyTouch.On_Drag -= On_Drag;
		EasyTouch.On_DragEnd -= On_DragEnd;
		EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
		EasyTouch.On_TouchStart2Fingers -= On_TouchStart2Fingers;
		EasyTouch.On_TouchDown2Fingers -= On_TouchDown2Fingers;
		EasyTouch.On_TouchUp2Fingers -= On_TouchUp2Fingers;
		EasyTouch.On_SimpleTap2Fingers -= On_SimpleTap2Fingers;
		EasyTouch.On_DoubleTap2Fingers -= On_DoubleTap2Fingers; 
		EasyTouch.On_LongTapStart2Fingers -= On_LongTapStart2Fingers;
		EasyTouch.On_LongTap2Fingers -= On_LongTap2Fingers;
		EasyTouch.On_LongTapEnd2Fingers -= On_LongTapEnd2Fingers;
		EasyTouch.On_Twist -= On_Twist;
		EasyTouch.On_TwistEnd -= On_TwistEnd;
		EasyTouch.On_PinchIn -= On_PinchIn;
		EasyTouch.On_PinchOut -= On_PinchOut;
		EasyTouch.On_PinchEnd -= On_PinchEnd;
		EasyTouch.On_DragStart2Fingers -= On_DragStart2Fingers;
		EasyTouch.On_Drag2Fingers -= On_Drag2Fingers;
		EasyTouch.On_DragEnd2Fingers -= On_DragEnd2Fingers;
		EasyTouch.On_SwipeStart2Fingers -= On_SwipeStart2Fingers;
		EasyTouch.On_Swipe2Fingers -= On_Swipe2Fingers;
		EasyTouch.On_SwipeEnd2Fingers -= On_SwipeEnd2Fingers;
	}
}
