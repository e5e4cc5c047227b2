/*
 * Each time the text is enabled, it fades toward endColor and drifts up by distance, then disables
 * itself; disabling puts it back at its starting position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI; 

public class CountDownFancyStuff : MonoBehaviour
{
	public float duration = 1f;
	private float smoothness = 0.02f;
	private Color startColor;
    public Color endColor;
    private Text textRenderer;
	
	public Transform currentPosition;
	private Vector3 origPosition;
	public Vector3 newPosition;
	public float distance;
	
	void OnEnable()
	{
		textRenderer = GetComponent<Text>(); 
		
		startColor = textRenderer.color;
		
		currentPosition = gameObject.transform;
		origPosition = currentPosition.position;
		// The target is computed from the position at enable time, so a repeated enable rises from
		// the restored start again.
		newPosition = new Vector3(currentPosition.position.x, currentPosition.position.y + distance, currentPosition.position.z);
		
		StartCoroutine(LerpColor()); 
	}
	
	void OnDisable()
	{
		StopCoroutine(LerpColor());
		currentPosition.position = origPosition;
	}
	
	IEnumerator LerpColor() 
    { 
        float progress = 0;             
        // With duration 1 and smoothness 0.02, progress grows by 0.02 every 0.02 seconds, so about
        // 50 steps take roughly one second.
        float increment = smoothness/duration; //The amount of change to apply.             
        while(progress < 1)             
            {      
                textRenderer.color = Color.Lerp(startColor, endColor, progress); 
                // Each step lerps from the current position by progress/2, so the text moves part
                // of the remaining gap each time.
                transform.position = Vector3.Lerp(currentPosition.position, newPosition, progress / 2);

                progress += increment;      
                yield return new WaitForSeconds(smoothness);
            }
			
		 gameObject.SetActive(false);
		 
		 yield return true;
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
