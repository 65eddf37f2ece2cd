/*
 * Moves the player in fixed hops between Block-tagged platforms. A tap on the left half of the
 * screen or the W key jumps forward. A tap on the third quarter or the A key turns left 90° first,
 * and a tap on the last quarter or the D key turns right first. Update animates each jump over 0.2
 * seconds and buffers one move pressed in its second half. EndJump either fails the level when no
 * platform is near or runs the buffered move.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class TwoButtonsPlayer : MonoBehaviour, IRotationCameraTarget
{
    /// <summary>
    /// GameStarter and GameFinisher are used without null checks, so both must be assigned before
    /// input arrives; TutorialDelegate is optional.
    /// </summary>
    public IGameStarter GameStarter;
    public ITutorialDelegate TutorialDelegate;
    public IGameFinisher GameFinisher;

    private float _groundY;
    private bool _isJump;
    private float _jumpTime;
    private const float c_DefaultJumpTime = 0.2f;
    private Vector3 _jumpStartPosition;
    private Vector3 _jumpVector;
    private GameObject[] _platforms;
    private JumpDirection _nextMove;
    private bool _isLastRotationLeft;
    private int _landingsCount;

    // Use this for initialization
    void Start ()
    {
        _nextMove = JumpDirection.None;
        _groundY = transform.position.y;
        // Platforms are collected once; destroyed ones later compare equal to null and are skipped
        // in EndJump.
        _platforms = GameObject.FindGameObjectsWithTag("Block");
        if (TutorialDelegate != null)
        {
            TutorialDelegate.ShowTip(1);
        }
    }

    private void EndJump()
    {
        _isJump = false;
        Vector3 playerPosition = transform.position;
        bool inRadius = false;
        foreach (var platform in _platforms)
        {
            // A landing succeeds when the centre of any live platform lies within 0.5 units of the
            // player.
            if (platform != null && Vector3.Distance(platform.transform.position, playerPosition) <= 0.5f)
            {
                inRadius = true;
                break;
            }
        }
        if (inRadius)
        {
            if (TutorialDelegate != null)
            {
                // Tips count landings from 2: the first landing shows tip 2, and the second shows
                // tip 3.
                _landingsCount++;
                TutorialDelegate.ShowTip(_landingsCount + 1);
            }
            // A queued move chains straight into the next jump, turning first for Left or Right.
            if (_nextMove != JumpDirection.None)
            {
                switch (_nextMove)
                {
                    case JumpDirection.Forward:
                        JumpForward();
                        break;
                    case JumpDirection.Left:
                        RotateLeft();
                        JumpForward();
                        break;
                    case JumpDirection.Right:
                        RotateRight();
                        JumpForward();
                        break;
                }
                _nextMove = JumpDirection.None;
            }
        }
        else
        {
            // Level failed
            GameFinisher.FinishGame();
        }
    }
	
    // Update is called once per frame
    private void Update ()
    {
        if (_isJump)
        {
            _jumpTime += Time.deltaTime;
            if (_jumpTime > c_DefaultJumpTime)
            {
                _jumpTime = c_DefaultJumpTime;
            }
            float jumpUpFinishTime = c_DefaultJumpTime* 0.5f;
            float jumpTimeNormalized = _jumpTime / c_DefaultJumpTime;
            // Height rises linearly to 1 by 0.1 s and falls back to 0 at 0.2 s, while x and z move
            // along the unit forward vector. For example, at 0.05 s the player is a quarter of the
            // way along and 0.5 up; at 0.15 s the player is three quarters along and again 0.5 up.
            if (_jumpTime < jumpUpFinishTime)
            {
                transform.position = _jumpStartPosition + new Vector3(_jumpVector.x * jumpTimeNormalized, (_jumpTime / jumpUpFinishTime) * 1f, _jumpVector.z * jumpTimeNormalized);
            }
            else
            {
                transform.position = _jumpStartPosition + new Vector3(_jumpVector.x * jumpTimeNormalized, ((c_DefaultJumpTime - _jumpTime) / jumpUpFinishTime) * 1f, _jumpVector.z * jumpTimeNormalized);
                if (_jumpTime >= c_DefaultJumpTime)
                {
                    EndJump();
                }
            }

            // Input is buffered only after the jump's midpoint and only while no move is queued.
            // Within one frame, later touches override earlier ones, and keys override touches.
            if (jumpTimeNormalized > 0.5f && _nextMove == JumpDirection.None)
            {
                foreach (Touch touch in Input.touches)
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        if (touch.position.x < Screen.width / 2)
                        {
                            _nextMove = JumpDirection.Forward;
                        }
                        else if (touch.position.x < Screen.width * 0.75f)
                        {
                            _nextMove = JumpDirection.Left;
                        }
                        else
                        {
                            _nextMove = JumpDirection.Right;
                        }
                    }
                }

                if (Input.GetKeyDown(KeyCode.W))
                {
                    _nextMove = JumpDirection.Forward;
                }
                if (Input.GetKeyDown(KeyCode.A))
                {
                    _nextMove = JumpDirection.Left;
                }
                if (Input.GetKeyDown(KeyCode.D))
                {
                    _nextMove = JumpDirection.Right;
                }
            }
        }
        else
        {
            // When the player is grounded, input acts immediately instead of being queued.
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    if (touch.position.x < Screen.width / 2)
                    {
                        JumpForward();
                    }
                    else
                    {
                        if (touch.position.x < Screen.width * 0.75f)
                        {
                            RotateLeft();
                        }
                        else
                        {
                            RotateRight();
                        }
                        JumpForward();
                    }
                }
            }

            if (Input.GetKeyDown(KeyCode.W))
            {
                JumpForward();
            }
            if (Input.GetKeyDown(KeyCode.A))
            {
                RotateLeft();
                JumpForward();
            }
            if (Input.GetKeyDown(KeyCode.D))
            {
                RotateRight();
                JumpForward();
            }
        }
	}

    private void RotateLeft()
    {
        // Turns are 90° about the world up axis, and the flag records the most recent direction
        // for the camera.
        transform.Rotate(new Vector3(0, 1, 0), -90, Space.World);
        _isLastRotationLeft = true;
    }

    private void RotateRight()
    {
        transform.Rotate(new Vector3(0, 1, 0), 90, Space.World);
        _isLastRotationLeft = false;
    }

    private void JumpForward()
    {
        _jumpStartPosition = transform.position;
        _jumpVector = transform.TransformDirection(new Vector3(0, 0, 1));
        _jumpTime = 0;
        _isJump = true;
        // StartGame is called on every jump, not only the first.
        GameStarter.StartGame();
    }

    public bool IsLastRotationLeft()
    {
        return _isLastRotationLeft;
    }

    private void FallDown()
    {
    }
}
