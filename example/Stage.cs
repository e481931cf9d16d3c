// The host's part of the game: the stage scene and the prefabs, built in code as the Unity editor would hold them.
using ERCharacter;
using ERCharManager;
using ProjectileBase.Kaizen_Down;
using ProjectileBase.Kaizen_Jump;
using ProjectileBase.Kaizen_Stand;
using ProjectileBase.Kaizen_Up;
using UnityEngine;

/// <summary>
/// Builds the level in code, starting with Engine.Reset. It then makes three roots: a floor 28
/// units wide with Landscape, a camera with GameplayCamera, and a manager object whose
/// GameplayManager is wired to the same CharacterManager and camera. The Kaizen fighter and its
/// death explosion are assembled as prefabs by the PREFABS helpers and stored on CharacterManager.
/// Only the three roots go through Engine.Add, which marks them host-built and runs Awake, and
/// every field is set before that call so Awake already sees it. Fighter reads the seated players
/// back for the runner.
/// </summary>
public class Stage
{
    #region CONST
    //>The inspector's values, chosen once.
    public const int c_iScreenWidth = 800;
    public const int c_iScreenHeight = 600;
    /// <summary>
    /// A fixed seed for the Random that Random.Range draws from gives the same sequence of draws on
    /// every run.
    /// </summary>
    public const int c_iSeed = 1;
    public const int c_iGroundLayer = 8;
    public const int c_iCharacterLayer = 9;
    public const int c_iProjectileLayer = 10;
    public const float c_fFloorTop = 3f; //>Below all six spawn points of CharacterManager.
    public const float c_fFloorLeft = -20f;
    public const float c_fFloorRight = 8f;
    public const float c_fKaizenMass = 40f; //>A jump leaves the floor and lands again; the up special's push beats gravity.
    public const float c_fKaizenGravityScale = 6f;
    public const float c_fGroundCheckY = -0.25f; //>Reaches the floor from every grounded collider; a jump clears it in one step.
    #endregion

    public CharacterManager m_CharacterManager;
    public GameplayCamera m_Camera;
    public Landscape m_Landscape;

    /// <summary>
    /// Reset has to come first: it empties the scene, input and GUI records and reseeds Random, so
    /// anything added before it would be dropped.
    /// </summary>
    public Stage(int a_iSeed = c_iSeed)
    {
        Engine.Reset(c_iScreenWidth, c_iScreenHeight, a_iSeed);

        // The floor is centred at x (-20 + 8) / 2 = -6 and y 3 - 0.5 = 2.5, and the next line
        // makes it 28 by 1. It therefore covers x -20 to 8, with its top edge exactly at
        // c_fFloorTop, y 3.
        GameObject l_Floor = Make("Landscape", "Landscape", c_iGroundLayer, new Vector3((c_fFloorLeft + c_fFloorRight) / 2f, c_fFloorTop - 0.5f, 0f));
        l_Floor.AddComponent<BoxCollider2D>().size = new Vector2(c_fFloorRight - c_fFloorLeft, 1f);
        l_Floor.AddComponent<AudioSource>();
        m_Landscape = l_Floor.AddComponent<Landscape>();
        m_Landscape.m_ASStepSFX = Clip("StepSFX");

        GameObject l_CameraObject = Make("Main Camera", "MainCamera", 0, new Vector3(0f, 7.75f, -10f));
        l_CameraObject.AddComponent<Camera>();
        m_Camera = l_CameraObject.AddComponent<GameplayCamera>();

        GameObject l_Manager = Make("GameplayManager", "Untagged", 0, Vector3.zero);
        m_CharacterManager = l_Manager.AddComponent<CharacterManager>();
        m_CharacterManager.pF_Kaizen = KaizenPrefab();
        m_CharacterManager.pF_KaizenDeath = DeathPrefab();
        m_CharacterManager.tx_LargeCharGUI = Texture("LargeCharGUI");
        m_CharacterManager.tx_SmallCharGUI = Texture("SmallCharGUI");
        GameplayManager l_Gameplay = l_Manager.AddComponent<GameplayManager>();
        l_Gameplay.m_CharacterManager = m_CharacterManager;
        l_Gameplay.m_Camera = m_Camera;

        // Objects are added in this order, so Awake, and later each per-frame message, reaches the
        // floor's scripts first, then the camera's, then the managers'.
        Engine.Add(l_Floor);
        Engine.Add(l_CameraObject);
        Engine.Add(l_Manager);
    }

    //>The fighter of player 1 to 4, or null.
    public CharacterBase Fighter(int a_iPlayer)
    {
        // Players count from 1 and the character array from 0, so player 1 reads slot 0. An empty
        // slot gives null here as well.
        GameObject l_GO = m_CharacterManager.getCharacterArray(a_iPlayer - 1);
        return l_GO != null ? l_GO.GetComponent<CharacterBase>() : null;
    }

    #region PREFABS
    private static GameObject KaizenPrefab()
    {
        GameObject l_GO = Make("Kaizen", "Character", c_iCharacterLayer, Vector3.zero);
        l_GO.AddComponent<SpriteRenderer>();
        l_GO.AddComponent<Animator>();
        Rigidbody2D l_Body = l_GO.AddComponent<Rigidbody2D>();
        l_Body.mass = c_fKaizenMass;
        l_Body.gravityScale = c_fKaizenGravityScale;
        BoxCollider2D l_Box = l_GO.AddComponent<BoxCollider2D>();
        // Around the fighter's position the box spans x -0.21875 to 0.34375 (0.0625 ± 0.28125) and
        // y -0.375 to 0.625 (0.125 ± 0.5).
        l_Box.center = new Vector2(0.0625f, 0.125f);
        l_Box.size = new Vector2(0.5625f, 1f);
        l_GO.AddComponent<AudioSource>();

        Kaizen l_Kaizen = l_GO.AddComponent<Kaizen>();
        l_Kaizen.m_TGroundCheck = Child(l_GO, "GroundCheck", new Vector3(0f, c_fGroundCheckY, 0f)).transform;
        l_Kaizen.m_THitBoxDetection = Child(l_GO, "HitBoxDetection", Vector3.zero).transform;
        // Masks are bit sets, not layer numbers. The ground mask is 1 << 8 = 256 and the hit mask
        // 1 << 9 = 512, which includes neither the floor's layer 8 nor the projectiles' layer 10.
        l_Kaizen.m_LMGroundDefine = 1 << c_iGroundLayer;
        l_Kaizen.m_LMHitLayer = 1 << c_iCharacterLayer;
        l_Kaizen.m_GSHealthFont = new GUIStyle();
        l_Kaizen.m_T2DElementalGaugeGUI = Texture("ElementalGaugeGUI");
        l_Kaizen.m_T2DAilmentGUI = Texture("AilmentGUI");
        l_Kaizen.m_SFXStandAttack = Clip("StandAttackSFX");
        l_Kaizen.m_SFXDuckAttack = Clip("DuckAttackSFX");
        l_Kaizen.m_SFXUpAttack = Clip("UpAttackSFX");
        l_Kaizen.m_SFXJumpAttack = Clip("JumpAttackSFX");
        l_Kaizen.m_SFXUpSpecial = Clip("UpSpecialSFX");

        // Each special is a separate root, not a child of the fighter, so instantiating the
        // fighter does not copy it. Because Instantiate remaps only references into the copied
        // hierarchy, every fighter clone still points at these same projectile prefabs.
        GameObject l_Stand = Projectile("Projectile_Kaizen_Stand", new Vector2(0f, 0f), new Vector2(0.5f, 0.25f));
        l_Stand.AddComponent<Projectile_Kaizen_Stand>().m_SFXDispurse = Clip("StandDispurseSFX");
        l_Kaizen.m_pFStandSpecial = l_Stand;

        // The box is centred one unit above the projectile's position and is 2 high and 1 wide, so
        // it spans y 0 to 2 and x -0.5 to 0.5 around that position.
        GameObject l_Down = Projectile("Projectile_Kaizen_Down", new Vector2(0f, 1f), new Vector2(1f, 2f));
        Projectile_Kaizen_Down l_Tornado = l_Down.AddComponent<Projectile_Kaizen_Down>();
        l_Tornado.m_GOFunnel = Sprite(l_Down, "Funnel");
        l_Tornado.m_GOCurrent_Background = Sprite(l_Down, "Current_Background");
        l_Tornado.m_GOCurrent_Foreground = Sprite(l_Down, "Current_Foreground");
        l_Kaizen.m_pFDownSpecial = l_Down;

        GameObject l_Up = Projectile("Projectile_Kaizen_Up", new Vector2(0f, 0f), new Vector2(0.5f, 0.5f));
        Projectile_Kaizen_Up l_Particle = l_Up.AddComponent<Projectile_Kaizen_Up>();
        l_Particle.m_GOBackgroundSprite = Sprite(l_Up, "BackgroundSprite");
        l_Particle.m_GOForegroundSprite = Sprite(l_Up, "ForegroundSprite");
        l_Kaizen.m_pFUpSpecial = l_Up;

        GameObject l_Jump = Projectile("Projectile_Kaizen_Jump", new Vector2(0f, 0f), new Vector2(0.5f, 0.25f));
        l_Jump.AddComponent<Projectile_Kaizen_Jump>().m_SFXDispurse = Clip("JumpDispurseSFX");
        l_Kaizen.m_pFJumpSpecial = l_Jump;
        return l_GO;
    }

    //>A wind projectile: trigger box, a body without gravity, sprite, animator and sound.
    private static GameObject Projectile(string a_sName, Vector2 a_v2Center, Vector2 a_v2Size)
    {
        GameObject l_GO = Make(a_sName, "Projectile", c_iProjectileLayer, Vector3.zero);
        l_GO.AddComponent<SpriteRenderer>();
        l_GO.AddComponent<Animator>();
        l_GO.AddComponent<Rigidbody2D>().gravityScale = 0f;
        BoxCollider2D l_Box = l_GO.AddComponent<BoxCollider2D>();
        l_Box.isTrigger = true;
        l_Box.center = a_v2Center;
        l_Box.size = a_v2Size;
        l_GO.AddComponent<AudioSource>();
        return l_GO;
    }

    /// <summary>
    /// The eight fragments are children, so Instantiate remaps each DeathExplosion field to the
    /// matching copied fragment.
    /// </summary>
    private static GameObject DeathPrefab()
    {
        GameObject l_GO = Make("KaizenDeath", "Untagged", 0, Vector3.zero);
        DeathExplosion l_Explosion = l_GO.AddComponent<DeathExplosion>();
        l_Explosion.m_Fragment1 = Sprite(l_GO, "Fragment1");
        l_Explosion.m_Fragment2 = Sprite(l_GO, "Fragment2");
        l_Explosion.m_Fragment3 = Sprite(l_GO, "Fragment3");
        l_Explosion.m_Fragment4 = Sprite(l_GO, "Fragment4");
        l_Explosion.m_Fragment5 = Sprite(l_GO, "Fragment5");
        l_Explosion.m_Fragment6 = Sprite(l_GO, "Fragment6");
        l_Explosion.m_Fragment7 = Sprite(l_GO, "Fragment7");
        l_Explosion.m_Fragment8 = Sprite(l_GO, "Fragment8");
        return l_GO;
    }
    #endregion

    #region HELPERS
    private static GameObject Make(string a_sName, string a_sTag, int a_iLayer, Vector3 a_v3Position)
    {
        GameObject l_GO = new GameObject(a_sName);
        l_GO.tag = a_sTag;
        l_GO.layer = a_iLayer;
        l_GO.transform.position = a_v3Position;
        return l_GO;
    }

    /// <summary>
    /// The position is set after the parent, as an offset, so the child follows its parent. With
    /// the fighter's origin at y 3.5, the GroundCheck at local y -0.25 sits at world y 3.25.
    /// </summary>
    private static GameObject Child(GameObject a_Parent, string a_sName, Vector3 a_v3LocalPosition)
    {
        GameObject l_GO = new GameObject(a_sName);
        l_GO.layer = a_Parent.layer;
        l_GO.transform.parent = a_Parent.transform;
        l_GO.transform.localPosition = a_v3LocalPosition;
        return l_GO;
    }

    //>A child with a sprite that starts hidden (blank art).
    private static GameObject Sprite(GameObject a_Parent, string a_sName)
    {
        GameObject l_GO = Child(a_Parent, a_sName, Vector3.zero);
        l_GO.AddComponent<SpriteRenderer>().enabled = false;
        return l_GO;
    }

    /// <summary>
    /// Textures and clips carry only a name. GUI records store a texture's name, so the runner's
    /// printout shows names such as LargeCharGUI.
    /// </summary>
    private static Texture2D Texture(string a_sName) { return new Texture2D { name = a_sName }; }

    private static AudioClip Clip(string a_sName) { return new AudioClip { name = a_sName }; }
    #endregion
}
