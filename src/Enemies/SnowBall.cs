using UnityEngine;

namespace V1.Enemies
{
  /// <summary>
  /// Rolls right at 3.25 units per second following the ground, only during play.
  /// </summary>
  public class SnowBall : MonoBehaviour
  {
    private const float SB_SPEED_X = 3.25f;

    private float _deltaTime;

    private Vector2 _pos = Vector2.zero;

    private Transform _pawn;

    private LayerMask _lmPhysics; // Слой задержки вектора движения по рельефу.

    private RaycastHit2D _hit; // Информация о луче задержки вектора движения.

    private void Awake()
    {
      _pawn = transform;

      // The ground must be on the layer named Physics for the ray to find it.
      _lmPhysics = LayerMask.GetMask( "Physics" );
    }

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
      _deltaTime = Time.deltaTime;

      switch (System.GameInfo.GameState)
      {
        case System.GameStateEnum.game:

          UpdateMoving();

          break;

        case System.GameStateEnum.restart:
          break;
      }
    }

    private void UpdateMoving()
    {
      _pos = _pawn.position;
      // Ray starts half a unit higher so rising ground ahead is still hit.
      _pos.y += .5f;

      _pos.x += _deltaTime * SB_SPEED_X;

      // Если на пути нет препятствия.
      _hit = Physics2D.Raycast( _pos, Vector2.down, 10f, _lmPhysics );
      if (_hit.collider != null)
      {
        // Snaps onto ground found within 10 units below.
        _pos = _hit.point;
      }
      // Если препятствие есть.
      else
      {
        // Without ground below, height is held and only x advances.
        _pos.y = _pawn.position.y;
      }

      _pawn.position = _pos;
    }
  }
}
