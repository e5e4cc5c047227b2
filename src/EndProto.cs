using UnityEngine;

public class EndProto : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Close()
    {
		ProfilManager.instance.endMessageDone = true;
        gameObject.SetActive(false);
    }
	
	public void Quit()
    {
		// Application.Quit is ignored when playing in the Unity Editor.
		Application.Quit();
    }
}
