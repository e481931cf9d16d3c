/*
 * Owns four character slots, held in parallel arrays indexed by slot: the spawned object, which
 * character it is, who controls it, and which spawn point it uses. Start allocates the arrays,
 * fills in the startup roster, loads six spawn points, picks distinct points for the active slots
 * and spawns them. Update watches every occupied slot for a fully fainted character. When it finds
 * one, it leaves a death prefab facing the same way, destroys the character and respawns it at a
 * random point. OnGUI draws a large and a small portrait per occupied slot, and GameplayManager
 * reads the object and input arrays through the public getters.
 */
using System;
using UnityEngine;

namespace ERCharManager 
{   //Each character has their own ID for the CharacterManager
    /// <summary>
    /// eCMCNull marks an empty slot; the other values each pick a prefab and a tile in the portrait
    /// atlases.
    /// </summary>
    enum eCMChar { eCMCNull = 0, eCMCKaizen, eCMCHina, eCMCNekuen, eCMCMana, eCMCPsyren, eCMCGareth, eCMCDrake, eCMCZieque };
    // Who controls each character slot
    public enum eCMInput { eCMINull = 0, eCMIPlayer, eCMIAI }; 

    public class CharacterManager : MonoBehaviour
    {
        #region CONST
        /// <summary>
        /// Slot count; slot i is shown and identified to characters as player i + 1.
        /// </summary>
        private const int c_iMaxActivePlayers = 4;
        /// <summary>
        /// Must equal the number of points ReadSpawnLocations fills, because spawn indices are
        /// drawn from 0 to this value minus 1.
        /// </summary>
        private const int c_iMaxSpawnPos = 6;
        /// <summary>
        /// Higher than GameplayManager's depth of 0, so these portraits draw beneath the player
        /// labels.
        /// </summary>
        private const int c_iGUIDepth = 5;
        /// <summary>
        /// Every spawned character and death effect is placed on this z plane.
        /// </summary>
        private const float c_fZAxis = 0.0f;
        #endregion

        #region PUBLIC VARS
        // Prefabs of characters to spawn in
        public GameObject pF_Kaizen;
        public GameObject pF_Hina;
        public GameObject pF_Nekuen;
        public GameObject pF_Mana;
        public GameObject pF_Psyren;
        public GameObject pF_Gareth;
        public GameObject pF_Drake;
        public GameObject pF_Zieque;
        /// <summary>
        /// Death prefabs pair with the character prefabs above and are chosen by
        /// getCharacterDeathPrefab.
        /// </summary>
        public GameObject pF_KaizenDeath;
        public GameObject pF_HinaDeath;
        public GameObject pF_NekuenDeath;
        public GameObject pF_ManaDeath;
        public GameObject pF_PsyrenDeath;
        public GameObject pF_GarethDeath;
        public GameObject pF_DrakeDeath;
        public GameObject pF_ZiequeDeath;

        /// <summary>
        /// Both textures are treated as 4-by-2 atlases; getGUITilePos picks each character's tile.
        /// </summary>
        public Texture tx_LargeCharGUI;
        public Texture tx_SmallCharGUI;
        #endregion

        #region PRIVATE VARS
        //Assume a max of 4 players, stored in order 
        private GameObject[] m_pCharacter;
        //What character will the cahracter currently be using
        private eCMChar[] m_eCMCActor;
        //who is controlling the character
        private eCMInput[] m_eCMIPlayerInput;
        
        // Number to determine which location, points to spawn location array
        private int[] m_iSpawnLocID;
        //vectors for spawn points
        private Vector2[] m_v2SpawnPos;
        #endregion

        #region UNITY CALLED
        void Start()
        {
            // The arrays exist only after Start, so the public getters return null if they are
            // called earlier.
            m_pCharacter = new GameObject[c_iMaxActivePlayers];
            m_eCMCActor = new eCMChar[c_iMaxActivePlayers];
            m_eCMIPlayerInput = new eCMInput[c_iMaxActivePlayers];
            m_iSpawnLocID = new int[c_iMaxActivePlayers];
            m_v2SpawnPos = new Vector2[c_iMaxSpawnPos];

            for (int i = 0; i < c_iMaxActivePlayers; ++i)
            {
                m_pCharacter[i] = null;
                m_eCMCActor[i] = eCMChar.eCMCNull;
                m_eCMIPlayerInput[i] = eCMInput.eCMINull;
                m_iSpawnLocID[i] = 0;
            }
        
            // The order matters: spawn indices are assigned only to slots given an input style by
            // the first call, and the spawn wave needs both the points and the indices.
            ReadCharacterActiveStartUpState();
            ReadSpawnLocations();
            RandomizeInitSpawnLocations();
            InitialSpawnWave();
        }

        void Update()
        {   //Only will check locations of each character
            for (int i = 0; i < c_iMaxActivePlayers; ++i)
            {//Check each character if they are dead
                // The && short-circuits, so empty slots, whose object is null, are never asked for
                // their CharacterBase.
                if (m_eCMCActor[i] != eCMChar.eCMCNull //It exists
                   && m_pCharacter[i].GetComponent<ERCharacter.CharacterBase>().IsCharacterFullyFainted()) // and they have fainted
                {//character has died.  Needs to respawn....

                    //Command to spawn death animation here
                    Vector3 l_v3CharPos = m_pCharacter[i].transform.position;
                    // The death effect copies the character's facing: scale x is 1 when facing
                    // right and -1 when facing left, which mirrors it horizontally.
                    if (m_pCharacter[i].GetComponent<ERCharacter.CharacterBase>().getDirectionFaceRight())
                    {
                        GameObject DeadCharacter = Instantiate(getCharacterDeathPrefab(m_eCMCActor[i]), new Vector3(l_v3CharPos.x, l_v3CharPos.y, c_fZAxis), Quaternion.identity) as GameObject;
                        DeadCharacter.transform.localScale = new Vector3(1,1,1);
                    }
                    else
                    {
                        GameObject DeadCharacter = Instantiate(getCharacterDeathPrefab(m_eCMCActor[i]), new Vector3(l_v3CharPos.x, l_v3CharPos.y, c_fZAxis), Quaternion.identity) as GameObject;
                        DeadCharacter.transform.localScale = new Vector3(-1, 1, 1);
                    }

                    //Old character needs to be removed
                    Destroy(m_pCharacter[i]);

                    //New character needs to replace him and respawn
                    PostStartSpawn(m_eCMCActor[i], i);
                }
            }

            // Test function
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                // Debug key 1 builds a zero-power hit from owner 2 with 500 force on both axes,
                // applies it to slot 0 and then forces a faint, so the next Update runs the death
                // and respawn path. Slot 0 must be occupied.
                ProjectileBase.sDamage l_InflictedByPlayer2;
                l_InflictedByPlayer2 = new ProjectileBase.sDamage();
                l_InflictedByPlayer2.Initialize();
                l_InflictedByPlayer2.f_sDAttackPower = 0.0f;
                l_InflictedByPlayer2.i_sDOwnerID = 2;
                l_InflictedByPlayer2.f_sDRandomizeRange = 0.25f;
                l_InflictedByPlayer2.f_sDXAxisAtkForce = 500.0f;
                l_InflictedByPlayer2.f_sDYAxisAtkForce = 500.0f;

                m_pCharacter[0].GetComponent<ERCharacter.CharacterBase>().
                   AttemptInflictInjuryToMe(Vector3.zero, l_InflictedByPlayer2, 100.0f, false);

                m_pCharacter[0].GetComponent<ERCharacter.CharacterBase>().SetCharacterToFainted();
            }
            // Debug key 2 does the same to slot 1.
            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                ProjectileBase.sDamage l_InflictedByPlayer2;
                l_InflictedByPlayer2 = new ProjectileBase.sDamage();
                l_InflictedByPlayer2.Initialize();
                l_InflictedByPlayer2.f_sDAttackPower = 0.0f;
                l_InflictedByPlayer2.i_sDOwnerID = 2;
                l_InflictedByPlayer2.f_sDRandomizeRange = 0.25f;
                l_InflictedByPlayer2.f_sDXAxisAtkForce = 500.0f;
                l_InflictedByPlayer2.f_sDYAxisAtkForce = 500.0f;

                m_pCharacter[1].GetComponent<ERCharacter.CharacterBase>().
                    AttemptInflictInjuryToMe(Vector3.zero,l_InflictedByPlayer2,100.0f,false);

                m_pCharacter[1].GetComponent<ERCharacter.CharacterBase>().SetCharacterToFainted();
            }
            // Test function
        }

        void OnGUI()
        {
            GUI.depth = c_iGUIDepth;
            for (int i = 0; i < c_iMaxActivePlayers; ++i)
            {
                if (m_eCMCActor[i] != eCMChar.eCMCNull)
                {
                    // The width is split into six columns (four slots plus two), and slot i sits
                    // in column i + 1: on a 1200-wide screen slot 0's large portrait starts at x
                    // 224. Its top is at height/32 - 6, which is 14 on a 640-high screen.
                    GUI.DrawTextureWithTexCoords(new Rect((Screen.width / (c_iMaxActivePlayers + 2.0f)) * (i + 1) + 24.0f,
                        Screen.height / 32.0f - 6.0f, 64.0f, 64.0f),
                        tx_LargeCharGUI, getGUITilePos(m_eCMCActor[i]));

                    // The small icon sits 32 pixels left of the large portrait and 6 pixels
                    // higher.
                    GUI.DrawTextureWithTexCoords(new Rect((Screen.width / (c_iMaxActivePlayers + 2.0f)) * (i + 1) - 8.0f,
                        Screen.height / 32.0f - 12.0f, 16.0f, 16.0f),
                        tx_SmallCharGUI, getGUITilePos(m_eCMCActor[i]));
                }
            }
        }
        #endregion


        #region PUBLIC INTERFACE
        /// <summary>
        /// The index is not range-checked, so it must be 0 to 3; an empty slot returns null.
        /// </summary>
        public GameObject getCharacterArray(int a_InputID)
        {   // Called by: GameplayManager / CameraScripts
            // Used by: CameraScript, GameplayManager
            // Get the character object based on their number in the array (player 1,2,3,4)
            return m_pCharacter[a_InputID];
        }
        /// <summary>
        /// Returns the live array rather than a copy, so a caller that writes into it changes which
        /// slots the manager treats as player-controlled.
        /// </summary>
        public eCMInput[] getInputStyleArray()
        {   // Called by: GameplayManager
            // Used by: GameplayManager
            // Grab array that tells user is user or AI
            return m_eCMIPlayerInput;
        }

        #endregion

        #region HELPER FUNCTIONS
        /// <summary>
        /// Fixed roster: slots 0 and 1 are player-controlled Kaizen, and slots 2 and 3 stay empty.
        /// </summary>
        private void ReadCharacterActiveStartUpState()
        {
            m_eCMCActor[0] = eCMChar.eCMCKaizen;
            m_eCMIPlayerInput[0] = eCMInput.eCMIPlayer;

            m_eCMCActor[1] = eCMChar.eCMCKaizen;
            m_eCMIPlayerInput[1] = eCMInput.eCMIPlayer;
        }

        private void ReadSpawnLocations()
        {
            m_v2SpawnPos[0] = new Vector2(5.5f, 7.0f);
            m_v2SpawnPos[1] = new Vector2(-2.75f, 4f);
            m_v2SpawnPos[2] = new Vector2(-9.5f, 15.25f);
            m_v2SpawnPos[3] = new Vector2(-2.0f, 8.50f);
            m_v2SpawnPos[4] = new Vector2(-17.0f, 8.50f);
            m_v2SpawnPos[5] = new Vector2(-15.50f, 4.0f);
        }
        /// <summary>
        /// Rejection sampling: each active slot after the first redraws until no earlier active
        /// slot holds the same index. With six points and at most four slots, every draw has at
        /// least a 2-in-6 chance of being free.
        /// </summary>
        private void RandomizeInitSpawnLocations()
        {
            for (int i = 0; i < c_iMaxActivePlayers; ++i)
            {
                if (m_eCMIPlayerInput[i] != eCMInput.eCMINull)
                {
                    m_iSpawnLocID[i] = UnityEngine.Random.Range(0, c_iMaxSpawnPos);

                    if (i > 0)
                    {
                        bool l_bRandomizeError = true;
                        while (l_bRandomizeError)
                        {
                            l_bRandomizeError = false;
                            // Only earlier slots are checked; later ones are compared against this
                            // slot when their own turn comes.
                            for (int j = i - 1; j >= 0 ; j--)
                            {
                                if (m_eCMIPlayerInput[j] != eCMInput.eCMINull &&
                                    m_iSpawnLocID[j] == m_iSpawnLocID[i])
                                {
                                    l_bRandomizeError = true;
                                }
                            }
                            if (l_bRandomizeError)
                            {
                                m_iSpawnLocID[i] = UnityEngine.Random.Range(0, c_iMaxSpawnPos);
                            }
                        }
                    }
                }
                
            }
        }

        private void InitialSpawnWave()
        {
            for (int i = 0; i < c_iMaxActivePlayers; ++i)
            {
                if (m_eCMIPlayerInput[i] != eCMInput.eCMINull)
                {
                    // The spawn position is the chosen spawn point's x and y on the shared z
                    // plane.
                    GameObject l_SpawnCharacter = Instantiate(getCharacterPrefab(m_eCMCActor[i]),
                    new Vector3(m_v2SpawnPos[m_iSpawnLocID[i]].x, m_v2SpawnPos[m_iSpawnLocID[i]].y, c_fZAxis), Quaternion.identity) as GameObject;

                    // The character receives slot + 1, so slot 0 becomes player 1.
                    l_SpawnCharacter.GetComponent<ERCharacter.CharacterBase>().setPlayerInputID(i+1);
                    m_pCharacter[i] = l_SpawnCharacter;
                }
            }
        }

        /// <summary>
        /// Only Kaizen and Drake have their own prefab; every other character logs a warning and
        /// spawns Kaizen.
        /// </summary>
        private UnityEngine.Object getCharacterPrefab(eCMChar a_Character)
        {
            switch (a_Character)
            {
                case eCMChar.eCMCKaizen:
                    return pF_Kaizen;
                case eCMChar.eCMCDrake:
                    return pF_Drake;
                default:
                    {
                        Debug.Log("Warning!  Unexpected character spawn.  Defaulting to Kaizen.");
                        return pF_Kaizen;
                    }
            }
        }

        /// <summary>
        /// The same mapping as getCharacterPrefab, applied to death prefabs.
        /// </summary>
        private UnityEngine.Object getCharacterDeathPrefab(eCMChar a_Character)
        {
            switch (a_Character)
            {
                case eCMChar.eCMCKaizen:
                    return pF_KaizenDeath;
                case eCMChar.eCMCDrake:
                    return pF_DrakeDeath;
                default:
                    {
                        Debug.Log("Warning!  Unexpected character death.  Defaulting to Kaizen.");
                        return pF_KaizenDeath;
                    }
            }
        }

        /// <summary>
        /// If the slot held a different character, the new one replaces it and an empty slot
        /// becomes player-controlled. The respawn point is drawn from all six points without
        /// checking the other slots, unlike the initial wave.
        /// </summary>
        private void PostStartSpawn(eCMChar a_Character, int a_IDPos)
        {   //In case of character change after start
            if (m_eCMCActor[a_IDPos] != a_Character)
            {
                m_eCMCActor[a_IDPos] = a_Character;
                if (m_eCMIPlayerInput[a_IDPos] == eCMInput.eCMINull)
                {
                    m_eCMIPlayerInput[a_IDPos] = eCMInput.eCMIPlayer;
                }
            }

            int l_iSpawnLocID = UnityEngine.Random.Range(0, c_iMaxSpawnPos);

            GameObject l_SpawnCharacter = Instantiate(getCharacterPrefab(a_Character),
                new Vector3(m_v2SpawnPos[l_iSpawnLocID].x, m_v2SpawnPos[l_iSpawnLocID].y, c_fZAxis), Quaternion.identity) as GameObject;

            l_SpawnCharacter.GetComponent<ERCharacter.CharacterBase>().setPlayerInputID(a_IDPos + 1);
            m_pCharacter[a_IDPos] = l_SpawnCharacter;
        }

        /// <summary>
        /// Returns a UV rect in a 4-column, 2-row atlas with the origin at the bottom left. The
        /// first four characters use the top row (y 0.5) and the last four the bottom row, so Drake
        /// at (0.5, 0) is the third tile of the bottom row.
        /// </summary>
        private Rect getGUITilePos(eCMChar a_Character)
        {
            switch (a_Character)
            {
                case eCMChar.eCMCKaizen:
                    return new Rect(0.00f, 0.50f, 0.25f, 0.50f);
                case eCMChar.eCMCHina:
                    return new Rect(0.25f, 0.50f, 0.25f, 0.50f);
                case eCMChar.eCMCNekuen:
                    return new Rect(0.50f, 0.50f, 0.25f, 0.50f);
                case eCMChar.eCMCMana:
                    return new Rect(0.75f, 0.50f, 0.25f, 0.50f);
                case eCMChar.eCMCPsyren:
                    return new Rect(0.00f, 0.00f, 0.25f, 0.50f);
                case eCMChar.eCMCGareth:
                    return new Rect(0.25f, 0.00f, 0.25f, 0.50f);
                case eCMChar.eCMCDrake:
                    return new Rect(0.50f, 0.00f, 0.25f, 0.50f);
                case eCMChar.eCMCZieque:
                    return new Rect(0.75f, 0.00f, 0.25f, 0.50f);
                default:
                    {
                        Debug.Log("Unexpected GUI pos request.  Defaulting to Kaizen.");
                        return new Rect(0.00f, 0.50f, 0.25f, 0.50f);
                    }
            }
        }
        #endregion
    }
}
