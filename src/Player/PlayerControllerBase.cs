/*
 * Player logic shared by every control scheme: health and its icon row, automatic firing, pausing,
 * damage immunity, pickups, death and respawn. Update reads the static game state each frame and
 * dispatches to virtual hooks that subclasses fill in, while this class keeps firing and pause
 * handling. Awake caches components and then calls AfterAwake. Start calls RestartPlayer, which
 * calls UpdateRestartPosition and AfterRestartPlayer. While the player blinks after a hit or
 * respawn, damage and death are ignored.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace V1.Player
{
    using V1.UI;
    using V1.System;

    public class PlayerControllerBase : MonoBehaviour
    {
        /// <summary>
        /// The sprite toggles visibility every 0.05 s for a 3 s window. During that window
        /// TakeDamage and PlayerDie do nothing.
        /// </summary>
        protected const float PC_TIMER_BLINK = 0.05f;
        protected const float PC_TIMER_BLINK_FULL = 3f;
        protected const float PC_TIMER_FALLEN = 1f;
        /// <summary>
        /// This is the real-time delay in Die before the next scene loads.
        /// </summary>
        protected const float PC_TIMER_DIE = 3f;
        /// <summary>
        /// Horizontal speed in units per second, used by the subclasses' movement.
        /// </summary>
        protected const float PC_X_SPEED = 3;

        /// <summary>
        /// Health icons, one per point; UpdateHealth shows the first Health of them.
        /// </summary>
        public GameObject Heal1;
        public GameObject Heal2;
        public GameObject Heal3;
        public GameObject Heal4;
        public GameObject Heal5;

        [Header("Health")]
        public int Health = 5;

        [Header("Weapon")]
        public Transform ShotPoint;
        public GameObject Shot1;
        public GameObject Shot2;
        public GameObject Shot3;
        public Transform ShotsParent;

        [Header("Pause")]
        public GameObject PauseText;

        [Header("Audio")]
        public AudioClip AudioSpace;
        public AudioClip AudioShot;
        public AudioClip AudioBonus;
        public AudioClip AudioDamage;
        public AudioClip AudioMenu;

        /// <summary>
        /// _blink is true while the blink window runs, and it also serves as the flag for being
        /// immune to damage.
        /// </summary>
        bool _blink = true;
        bool _restart = true;
        /// <summary>
        /// Selects the branch in Shoting; only 1, 2 and 3 are handled.
        /// </summary>
        byte _currentWeaponIndex = 1;

        [Space]
        protected Transform _pawn;
        protected Rigidbody2D _rigidbody;
        protected RaycastHit2D _hit;
        protected LayerMask _lmPhysics;
        protected LayerMask _lmPlayer;
        protected int _layerPhysics;
        protected int _layerPlayer;
        protected Collider2D _collider;

        protected Vector2 _pos;
        bool _fallen;
        /// <summary>
        /// Seconds left until the next automatic shot. The three constants below are each weapon's
        /// cooldown.
        /// </summary>
        float _shot_time;
        const float _shot_time1_default = 0.8f;
        const float _shot_time2_default = 0.3f;
        const float _shot_time3_default = 0.5f;
        Shot _shot;
        protected float _deltaTime;

        SpriteRenderer _sprite;
        /// <summary>
        /// Sprite colour cached in Awake; blinking changes only its alpha and writes it back.
        /// </summary>
        Color _color;
        protected Animator _anim;
        /// <summary>
        /// The state to restore when leaving pause.
        /// </summary>
        GameStateEnum _saveState;

        protected AudioSource _audioSource;

        protected virtual void AfterAwake() { }

        protected virtual void UpdateGame() { }

        protected virtual void UpdateFallen() { }

        protected virtual void UpdateNextLevel() { }

        protected virtual void AfterRestartPlayer() { }

        protected virtual void UpdateRestartPosition() { }

        protected virtual void TriggerEnter(Collider2D collision) { }

        /// <summary>
        /// Setting the state to none first keeps Update from running any game branch until Start
        /// calls RestartPlayer. AfterAwake runs last so subclass setup can use the components
        /// cached here.
        /// </summary>
        void Awake()
        {
            GameInfo.GameState = GameStateEnum.none;

            UpdateHealth();

            PauseText.SetActive(false);

            _audioSource = GetComponent<AudioSource>();

            _pawn = transform;
            _anim = GetComponent<Animator>();
            _rigidbody = GetComponent<Rigidbody2D>();
            _lmPhysics = LayerMask.GetMask("Physics");
            _lmPlayer = LayerMask.GetMask("Player");
            _layerPhysics = LayerMask.NameToLayer("Physics");
            _layerPlayer = LayerMask.NameToLayer("Player");
            _sprite = _pawn.GetComponent<SpriteRenderer>();
            _color = _sprite.color;

            // The player starts with weapon 1, so the first shot comes after that weapon's full
            // 0.8 s cooldown.
            SetWeapon(1);

            AfterAwake();
        }

        void Start()
        {
            RestartPlayer();
        }

        void Update()
        {
            // Cached once per frame and used by the shot cooldown and the subclasses' movement.
            _deltaTime = Time.deltaTime;

            // This runs before the state switch, so a pause entered this frame already skips the
            // game branch below.
            UpdatePause();

            // In pause, gameover and none nothing runs here, so shooting, the cooldown and
            // subclass movement all freeze.
            switch (GameInfo.GameState)
            {
                case GameStateEnum.game:
                    UpdateShoting();
                    UpdateTimers();
                    UpdateGame();
                    break;

                case GameStateEnum.fallen:
                    UpdateFallen();
                    break;

                case GameStateEnum.nextLevel:
                    UpdateNextLevel();
                    break;

                case GameStateEnum.restart:
                    break;

                case GameStateEnum.playerDie:
                    break;
            }
        }

        /// <summary>
        /// Switching weapons resets the cooldown to the new weapon's full value, so picking up
        /// weapon 2 delays the next shot by 0.3 s. An index other than 1–3 keeps the old cooldown,
        /// and Shoting then spawns nothing.
        /// </summary>
        public void SetWeapon(byte index)
        {
            _currentWeaponIndex = index;

            switch (_currentWeaponIndex)
            {
                case 1:
                    _shot_time = _shot_time1_default;
                    break;

                case 2:
                    _shot_time = _shot_time2_default;
                    break;

                case 3:
                    _shot_time = _shot_time3_default;
                    break;
            }
        }

        protected void UpdateLife()
        {
        }

        /// <summary>
        /// Shows one icon per health point; for example, Health 3 turns on the first three icons
        /// and hides the last two. Values outside 0–5 leave the icons as they were.
        /// </summary>
        void UpdateHealth()
        {
            switch (Health)
            {
                case 0:
                    Heal1.SetActive(false);
                    Heal2.SetActive(false);
                    Heal3.SetActive(false);
                    Heal4.SetActive(false);
                    Heal5.SetActive(false);
                    break;

                case 1:
                    Heal1.SetActive(true);
                    Heal2.SetActive(false);
                    Heal3.SetActive(false);
                    Heal4.SetActive(false);
                    Heal5.SetActive(false);
                    break;

                case 2:
                    Heal1.SetActive(true);
                    Heal2.SetActive(true);
                    Heal3.SetActive(false);
                    Heal4.SetActive(false);
                    Heal5.SetActive(false);
                    break;

                case 3:
                    Heal1.SetActive(true);
                    Heal2.SetActive(true);
                    Heal3.SetActive(true);
                    Heal4.SetActive(false);
                    Heal5.SetActive(false);
                    break;

                case 4:
                    Heal1.SetActive(true);
                    Heal2.SetActive(true);
                    Heal3.SetActive(true);
                    Heal4.SetActive(true);
                    Heal5.SetActive(false);
                    break;

                case 5:
                    Heal1.SetActive(true);
                    Heal2.SetActive(true);
                    Heal3.SetActive(true);
                    Heal4.SetActive(true);
                    Heal5.SetActive(true);
                    break;
            }
        }

        void UpdateTimers()
        {
        }

        /// <summary>
        /// Escape enters pause only from the active states, remembering which one to restore, and
        /// puts the rigidbody to sleep. A second Escape restores that state and wakes the
        /// rigidbody. Q returns to the main menu only while paused.
        /// </summary>
        void UpdatePause()
        {
            if (Input.GetKeyDown(KeyCode.Escape) == true)
            {
                switch (GameInfo.GameState)
                {
                    case GameStateEnum.game:
                    case GameStateEnum.restart:
                    case GameStateEnum.fallen:
                        _saveState = GameInfo.GameState;
                        GameInfo.GameState = GameStateEnum.pause;
                        PauseText.SetActive(true);
                        _rigidbody.Sleep();
                        _audioSource.PlayOneShot(AudioMenu);
                        break;

                    case GameStateEnum.pause:
                        GameInfo.GameState = _saveState;
                        PauseText.SetActive(false);
                        _rigidbody.WakeUp();
                        _audioSource.PlayOneShot(AudioMenu);
                        break;
                }
            }

            if (Input.GetKeyDown(KeyCode.Q) == true)
            {
                switch (GameInfo.GameState)
                {
                    case GameStateEnum.pause:
                        SceneManager.LoadScene("MainMenu");
                        break;
                }
            }
        }

        /// <summary>
        /// Counts the cooldown down and fires once it has reached zero; Shoting then reloads it.
        /// The shot therefore fires on the frame after the countdown crosses zero.
        /// </summary>
        void UpdateShoting()
        {
            if (_shot_time > 0)
            {
                _shot_time -= _deltaTime;
            }
            else
            {
                Shoting();
            }
        }

        void Shoting()
        {
            // Every shot is spawned at ShotPoint under ShotsParent with speed 10. Direction comes
            // from the player's x scale, so a player flipped to -1 fires left.
            switch (_currentWeaponIndex)
            {
                case 1:
                    _shot_time = _shot_time1_default;
                    _shot = Instantiate(Shot1, ShotPoint.position, Quaternion.Euler(0, 0, 0)).GetComponent<Shot>();
                    _shot.transform.parent = ShotsParent;
                    _shot.Speed = 10;
                    _shot.Direction = _pawn.localScale.x;
                    _audioSource.PlayOneShot(AudioShot);
                    break;

                case 2:
                    _shot_time = _shot_time2_default;
                    _shot = Instantiate(Shot2, ShotPoint.position, Quaternion.Euler(0, 0, 0)).GetComponent<Shot>();
                    _shot.transform.parent = ShotsParent;
                    _shot.Speed = 10;
                    _shot.Direction = _pawn.localScale.x;
                    _audioSource.PlayOneShot(AudioShot);
                    break;

                // Weapon 3 fires a spread of three shots tilted +20, 0 and -20 degrees, with a
                // single sound.
                case 3:
                    _shot_time = _shot_time3_default;

                    _shot = Instantiate(Shot3, ShotPoint.position, Quaternion.Euler(0, 0, 20)).GetComponent<Shot>();
                    _shot.transform.parent = ShotsParent;
                    _shot.Speed = 10;
                    _shot.Direction = _pawn.localScale.x;

                    _shot = Instantiate(Shot3, ShotPoint.position, Quaternion.Euler(0, 0, 0)).GetComponent<Shot>();
                    _shot.transform.parent = ShotsParent;
                    _shot.Speed = 10;
                    _shot.Direction = _pawn.localScale.x;

                    _shot = Instantiate(Shot3, ShotPoint.position, Quaternion.Euler(0, 0, -20)).GetComponent<Shot>();
                    _shot.transform.parent = ShotsParent;
                    _shot.Speed = 10;
                    _shot.Direction = _pawn.localScale.x;

                    _audioSource.PlayOneShot(AudioShot);
                    break;
            }
        }

        /// <summary>
        /// Stops every coroutine on this component, including the blink window, a pending Fallen or
        /// Die, and timers started by subclasses, then clears the immunity flag.
        /// </summary>
        void StopAllCoroutinesEx()
        {
            StopAllCoroutines();
            _blink = false;
            // Blink may be stopped with the sprite hidden.
            _color.a = 1;
            _sprite.color = _color;
        }

        /// <summary>
        /// Starts the 3 s blink, then lets the subclass place the player and reset its visuals. The
        /// state is restart only during this call and becomes game before it returns.
        /// </summary>
        void RestartPlayer()
        {
            GameInfo.GameState = GameStateEnum.restart;

            StartCoroutine("Timer_Blink");
            StartCoroutine("Blink");

            UpdateRestartPosition();

            AfterRestartPlayer();

            GameInfo.GameState = GameStateEnum.game;
        }

        void UpdateRestart()
        {
            if (_restart == true)
            {
                _pos.x = _pawn.position.x;
                _pos.x += _deltaTime * PC_X_SPEED;
                _pos.y = 5;

                _hit = Physics2D.Raycast(_pos, Vector2.down, 10, _lmPhysics);

                if (_hit.collider != null)
                {
                    _pos.y = _hit.point.y;
                    _restart = false;

                    GameInfo.GameState = GameStateEnum.game;
                }

                _pawn.position = _pos;
            }
        }

        /// <summary>
        /// Uses Timer instead of WaitForSeconds, so the 3 s window does not run down while the game
        /// is paused.
        /// </summary>
        protected IEnumerator Timer_Blink()
        {
            _blink = true;

            yield return new Timer(PC_TIMER_BLINK_FULL);

            _blink = false;
        }

        /// <summary>
        /// Alpha flips between 1 and 0 every 0.05 s: (1 + 1) % 2 = 0, then (0 + 1) % 2 = 1. When
        /// the window ends, the sprite is left fully visible.
        /// </summary>
        protected IEnumerator Blink()
        {
            while (_blink == true)
            {
                yield return new Timer(PC_TIMER_BLINK);

                _color.a = (_color.a + 1) % 2;
                _sprite.color = _color;
            }

            _color.a = 1;
            _sprite.color = _color;
        }

        /// <summary>
        /// After 1 s of game time, this clears the death animation and hides the sprite so Blink
        /// starts from invisible, then respawns the player.
        /// </summary>
        protected IEnumerator Fallen()
        {
            yield return new Timer(PC_TIMER_FALLEN);

            _anim.SetBool("Die", false);
            _fallen = false;

            _color.a = 0;
            _sprite.color = _color;

            RestartPlayer();
        }

        /// <summary>
        /// Switches to gameover, where Timer never counts down, so this wait uses WaitForSeconds.
        /// With PlayerLife 2 the player drops to 1 and the level info scene reloads; with 1 the
        /// game over scene loads.
        /// </summary>
        protected IEnumerator Die()
        {
            _anim.SetBool("Die", true);
            GameInfo.GameState = GameStateEnum.gameover;

            yield return new WaitForSeconds(PC_TIMER_DIE);

            if (GameInfo.PlayerLife > 1)
            {
                GameInfo.PlayerLife--;
                SceneManager.LoadScene("LevelInfo");
            }
            else
            {
                SceneManager.LoadScene("GameOver");
            }
        }

        /// <summary>
        /// Ignored while blinking, so falling or taking a hit during respawn immunity does not kill
        /// the player.
        /// </summary>
        public void PlayerDie()
        {
            if (_blink == true || _fallen == true)
            {
                return;
            }

            StopAllCoroutinesEx();
            StartCoroutine("Die");
        }

        /// <summary>
        /// Above 1 health, the damage is subtracted and clamped at 0, the weapon drops back to 1
        /// and a new blink window starts; for example, Health 3 becomes 2. At 1 health the hit
        /// kills instead. StopAllCoroutinesEx has already cleared _blink, which lets PlayerDie pass
        /// its own check.
        /// </summary>
        public void TakeDamage(int damage = 1)
        {
            if (_blink == true || _fallen == true)
            {
                return;
            }

            _audioSource.PlayOneShot(AudioDamage);
            StopAllCoroutinesEx();

            if (Health > 1)
            {
                Health -= damage;

                if (Health < 0)
                {
                    Health = 0;
                }

                SetWeapon(1);
                StartCoroutine("Timer_Blink");
                StartCoroutine("Blink");
            }
            else
            {
                PlayerDie();
            }

            UpdateHealth();
        }

        /// <summary>
        /// Enemy shots tagged ShotE hurt the player and are removed. Bonuses are applied by type,
        /// add score and are removed. TriggerEnter then passes every collision to the subclass,
        /// whatever its tag.
        /// </summary>
        void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.CompareTag("ShotE") == true)
            {
                TakeDamage();
                Destroy(collision.gameObject);
            }

            if (collision.CompareTag("Bonus") == true)
            {
                _audioSource.PlayOneShot(AudioBonus);

                // Life adds a life and 10 points. Speed and shrap switch to weapons 2 and 3 for 5
                // points each. Health refills to 5 for 3 points.
                switch (collision.GetComponent<BonusBase>().BonusType)
                {
                    case BonusTypeEnum.life:
                        GameInfo.PlayerLife++;
                        GameInfo.AddScore(10);
                        UpdateLife();
                        break;

                    case BonusTypeEnum.speed:
                        SetWeapon(2);
                        GameInfo.AddScore(5);
                        break;

                    case BonusTypeEnum.shrap:
                        SetWeapon(3);
                        GameInfo.AddScore(5);
                        break;

                    case BonusTypeEnum.health:
                        Health = 5;
                        UpdateHealth();
                        GameInfo.AddScore(3);
                        break;
                }

                Destroy(collision.gameObject);
            }

            TriggerEnter(collision);
        }
    }
}
