using UnityEngine;

public class TitleScript : MonoBehaviour
{
    public GameObject title;
    public bool firstTimeShown;
    public float timeBeforeDisappearanceInSeconds;
    // Start is called before the first frame update
    void Start()
    {
        // When firstTimeShown is false the title hides at once; otherwise it stays until the
        // countdown reaches 0.
        if(!firstTimeShown)
        {
            title.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(firstTimeShown)
        {
            timeBeforeDisappearanceInSeconds -= Time.deltaTime;
            if (timeBeforeDisappearanceInSeconds <= 0)
            {
                firstTimeShown = false;
                title.SetActive(false);
            }
        }
    }
}
