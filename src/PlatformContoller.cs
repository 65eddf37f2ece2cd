/*
 * Makes a platform crumble after something enters its trigger, and ends the game if that object is
 * still on it when the platform disappears.
 */
using UnityEngine;

public class PlatformContoller : MonoBehaviour
{
    public IGameFinisher GameFinisher;

    private const float c_DestroyTime = 0.6f;
    private bool _collidedWithPlayer;
	// Use this for initialization
	private void Start ()
    {
		
	}
	
	// Update is called once per frame
	private void Update ()
    {
		
	}

    void OnTriggerEnter()
    {
        transform.localScale *= 0.9f;
        Invoke("Destroy", c_DestroyTime);
        _collidedWithPlayer = true;
    }

    void OnTriggerExit()
    {
        _collidedWithPlayer = false;
    }

    void Destroy()
    {
        // Unity removes the object at the end of the frame, so the check below still runs.
        Destroy(this.gameObject);
        if (_collidedWithPlayer)
        {
            GameFinisher.FinishGame();
        }
    }
}
