/*
 * Follows the Player-tagged object from behind at a set height and radius, turning to one of two
 * yaws when the player's heading changes. Update finds the target lazily and eases height and
 * radius toward their finish values after SmoothStart. It then interpolates the rotation and
 * places the camera on a circle around the target from the current yaw. The target's
 * IsLastRotationLeft result decides how the start angle is rewritten before each new rotation.
 */
using UnityEngine;

public class MovingCamera : MonoBehaviour
{
    private Transform _transformToFollow;
    private IRotationCameraTarget _rotationTarget;

    private const float c_FinishYPosition = 4.8f;
    private const float c_FinishRadius = 4.1f;
    private const float c_RotationSpeed = 2.5f;
    private Transform _transform;
    private float _yPosition = 4;
    private float _radius = 3.5f;

    private Vector3 _startRotation;
    private Vector3 _endRotation;
    private float _rotationProccess;

    private bool _animationActive;
    private float _animateYValue;
    private float _animateRadiusValue;

    // Use this for initialization
    void Start()
    {
        _transform = transform;
        _animationActive = false;
        CheckTransformToFollow();
    }

    /// <summary>
    /// The search repeats every frame until a Player-tagged object exists; the rotation target is
    /// read from its TwoButtonsPlayer component.
    /// </summary>
    private void CheckTransformToFollow()
    {
        if (_transformToFollow == null)
        {
            var goPlayer = GameObject.FindGameObjectWithTag("Player");
            if (goPlayer != null)
            {
                _transformToFollow = goPlayer.transform;
                _rotationTarget = goPlayer.GetComponent<TwoButtonsPlayer>();
                if (_transformToFollow == null)
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }
    }
	
    // Update is called once per frame
    void Update ()
    {
        CheckTransformToFollow();
        if (_transformToFollow == null)
        {
            return;
        }
        if (_animationActive)
        {
            if (_yPosition < c_FinishYPosition)
            {
                // SmoothStart sets the rates as distance per second, so both values reach their
                // finish in about one second. For example, y goes from 4 to 4.8 at 0.8 per second,
                // and the radius goes from 3.5 to 4.1 at 0.6.
                _yPosition += _animateYValue * Time.deltaTime;
                if (_yPosition > c_FinishYPosition)
                {
                    _yPosition = c_FinishYPosition;
                }
            }
            if (_radius < c_FinishRadius)
            {
                _radius += _animateRadiusValue * Time.deltaTime;
                if (_radius > c_FinishRadius)
                {
                    _radius = c_FinishRadius;
                }
            }
            // Clamping lets these exact comparisons become true, which ends the animation.
            if (_radius == c_FinishRadius && _yPosition == c_FinishYPosition)
            {
                _animationActive = false;
            }
        }

        const float y = 45;
        Vector3 newRotation = new Vector3();
        bool rotationLeft = false;
        // A player yaw of exactly 0 or 90 gives a camera yaw of 45; any other reading gives -135.
        if (_transformToFollow.localEulerAngles.y == 0 || _transformToFollow.localEulerAngles.y == 90)
        {
            newRotation = new Vector3(_transform.localEulerAngles.x, 90 - y, _transform.localEulerAngles.z);
        }
        else
        {
            rotationLeft = true;
            newRotation = new Vector3(_transform.localEulerAngles.x, -90 - y, _transform.localEulerAngles.z);
        }
        if (_endRotation != newRotation)
        {
            _startRotation = transform.localEulerAngles;
            _endRotation = newRotation;
            _rotationProccess = 0;
            // Both branches lower the start yaw by 360 degrees, which names the same orientation
            // with a different angle. The conditions compare the new target side with the player's
            // last turn.
            if (!rotationLeft && _startRotation.y >= 180 && !_rotationTarget.IsLastRotationLeft())
            {
                Debug.Log("Bam!");
                _startRotation = new Vector3(_startRotation.x, _startRotation.y - 360, _startRotation.z);
            }
            else if ((!_rotationTarget.IsLastRotationLeft() && rotationLeft) || (_rotationTarget.IsLastRotationLeft() && !rotationLeft))
            {
                _startRotation = new Vector3(_startRotation.x, _startRotation.y - 360, _startRotation.z);
            }
            Debug.Log("Rotation started " + _startRotation.ToString() + " & " + _endRotation.ToString() + " rotation left " + rotationLeft.ToString());
        }
        // At speed 2.5 a rotation completes in 0.4 seconds, after which progress is held at 1.
        _rotationProccess += Time.deltaTime * c_RotationSpeed;
        if (_rotationProccess > 1)
        {
            _rotationProccess = 1f;
        }
        transform.rotation = Quaternion.Lerp(Quaternion.Euler(_startRotation), Quaternion.Euler(_endRotation), _rotationProccess);
        float angle = 90 - Mathf.Abs(transform.localEulerAngles.y);
        float angle2 = 90 - angle;
        // With yaw θ, angle2 equals θ, so the offset is radius times (sin θ, cos θ), subtracted
        // from the target. At 45° and radius 4.1 the camera sits about 2.9 units back on both x
        // and z, at the absolute height _yPosition.
        float sinx = Mathf.Cos(Mathf.Deg2Rad * angle);
        float siny = Mathf.Cos(Mathf.Deg2Rad * angle2);
        float xSide = sinx * _radius;
        float zSide = siny * _radius;
        _transform.position = new Vector3(_transformToFollow.position.x - xSide, _yPosition, _transformToFollow.position.z - zSide);
    }

    public void SmoothStart()
    {
        _animateYValue = c_FinishYPosition - _yPosition;
        _animateRadiusValue = c_FinishRadius - _radius;
        _animationActive = true;
    }

    public void ForceStart()
    {
        _yPosition = c_FinishYPosition;
        _radius = c_FinishRadius;
    }
}
