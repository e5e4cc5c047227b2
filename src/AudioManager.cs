using UnityEngine;

public class AudioManager : Singleton<AudioManager>
{
	public AudioSource player;
	public AudioSource BGM;
	
	public AudioClip win;
	public AudioClip loose;
	public AudioClip finish;
	
	/// <summary>
	/// One-shot sounds share player, so each call cuts off the clip already playing.
	/// </summary>
	public void Elements(AudioClip element)
	{
		player.clip = element;
		player.Play();
	}
	
	/// <summary>
	/// Replaces the background track.
	/// </summary>
	public void Win()
	{
		BGM.clip = win;
		BGM.Play();
	}
	
	public void Loose()
	{
		BGM.clip = loose;
		BGM.Play();
	}
	
	public void Finish()
	{
		player.clip = finish;
		player.Play();
	}
	
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
