using UnityEngine;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour, ITutorialDelegate
{
    [SerializeField]
    Text[] _tips;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Tips are numbered from 1. A number of 0 or one past the end hides every tip.
    /// </summary>
    public void ShowTip(int number)
    {
        for(int i = 0; i < _tips.Length; i++)
        {
            _tips[i].gameObject.SetActive(i + 1 == number);
        }
    }
}
