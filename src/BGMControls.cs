using UnityEngine;

public class BGMControls : MonoBehaviour
{
	public AudioClip normalMusic;
	public AudioClip bossMusic;
	
	public AudioSource source;
	private bool musicChanged;
	
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // musicChanged makes the switch happen once; calling Play every frame would keep rewinding
        // the boss track.
        if(GameManager.Instance.isBossFight == true && musicChanged == false)
		{
			source.clip = bossMusic;			
			source.loop = true;
			source.Play();
			
			musicChanged = true;
		}
        
    }
}
