/*
 * Shows either a level number or a lock icon on a level-select button.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    [SerializeField]
    private Text _textNumber;
    [SerializeField]
    private GameObject _lockIcon;
	// Use this for initialization
	void Start ()
    {
        		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void SetNumber(int number)
    {
        // Zero is the locked marker; any other value, including a negative one, is shown as text
        // and hides the lock icon.
        if (number == 0)
        {
            Lock();
        }
        else
        {
            _textNumber.gameObject.SetActive(true);
            _textNumber.text = number.ToString();
            _lockIcon.SetActive(false);
        }
    }

    public void Lock()
    {
        _textNumber.gameObject.SetActive(false);
        _lockIcon.SetActive(true);
    }
}
