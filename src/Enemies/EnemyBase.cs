using UnityEngine;

namespace V1.Enemies
{
  /// <summary>
  /// Shared damage, scoring and removal for enemies; nothing reacts until it has been on screen.
  /// </summary>
  public class EnemyBase : MonoBehaviour
  {
    public int Life = 1; // Враг.
    public int ScoreCost = 1; // Стоимость очков.

    public AudioClip AudioDamage; // Звук получения урона.
    public AudioClip AudioDie; // Звук уничтожения врага.

    private AudioSource _audioSource; // Воспроизводитель звуков.

    protected Animator _anim; // Анимация.
    protected bool _die; // Признак уничтожения.
    protected bool _active; // Признак активен, виден на экране.

    protected Transform _pawn; // Управляемый компонент тело.

    protected virtual void AfterAwake()
    {
    }

    private void Awake()
    {
      _anim = GetComponent<Animator>();
      _pawn = transform;
      _audioSource = GetComponent<AudioSource>();

      AfterAwake();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
      // Если не мертв.
      if(!_die && _active)
      {
        // Если наскакивает снаряд игрока.
        if(collision.CompareTag("ShotP"))
        {
          // Each player shot is removed on hit, so it damages one enemy only.
          Destroy( collision.gameObject );

          Life--;

          // Если живых не осталось.
          if(Life <= 0)
          {
            // Признак смерти.
            _anim.SetBool( "Die", true );
            _die = true;

            // Score is given only for kills by shots, not for collisions with the player.
            System.GameInfo.AddScore( ScoreCost );

            _audioSource.PlayOneShot( AudioDie );
          }
          // Если ещё живы.
          else
          {
            _audioSource.PlayOneShot( AudioDamage );
          }
        }
        // Если столкнулся с игроком.
        else if (collision.CompareTag("Player") && System.GameInfo.GameState != System.GameStateEnum.nextLevel)
        {
          // Contact with the player destroys the enemy without score; skipped during a level
          // change.
          _anim.SetBool("Die", true);
          collision.GetComponent<Player.PlayerControllerBase>().TakeDamage(1);

          _die = true;

          _audioSource.PlayOneShot( AudioDie );
        }
      }
    }

    private void OnBecameVisible()
    {
      _active = true;
    }

    private void OnBecameInvisible()
    {
      // Enemies spawned off screen are not removed until they have been seen once.
      if(_active)
      {
        Destroy( _pawn.gameObject );
      }
    }
  }
}
